/*
 * Starts a coroutine that waits until the serialized GameInitializeBase reports initialized, then
 * until the SceneLoaderManager singleton does, in that order. If no GameInitializeBase is
 * assigned, Start only logs a warning and nothing waits.
 */
using UnityEngine;
using System.Collections;

public class FrameworkBase : MonoBehaviour
{

    [SerializeField]
    private GameInitializeBase gameInitialize;

    // Use this for initialization
    void Start()
    {
        if (gameInitialize == null)
        {
            Debug.LogWarning("No GameInitialize!!!!!!");
            return;
        }
        StartCoroutine(FrameworkInitialize());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator FrameworkInitialize()
    {
        yield return new WaitUntil(() => {
            return gameInitialize.initialized;
        });
        yield return new WaitUntil(() => {
            return MonoBehaviorSingleton<SceneLoaderManager>.Instance.initialized;
        });
        yield return null;
    }
}
