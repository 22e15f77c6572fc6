/*
 * Scene loader for the login scene. Awake sets loadScene to the login scene name. Both coroutines
 * unload that scene with SceneManager.UnloadSceneAsync and then call their completion handler if
 * one is set.
 */
using System.Collections;
using UnityEngine.SceneManagement;

public class LoginSceneLoader : SceneLoader
{
    private void Awake()
    {
        loadScene = SceneLoaderManager.loginSceneName;
    }

    public override IEnumerator Unload()
    {
        yield return SceneManager.UnloadSceneAsync(loadScene);
        if (unloadComplatedHandler != null)
        {
            unloadComplatedHandler(this);
        }
    }

    public override IEnumerator StopLoad()
    {
        // Waits one frame at a time until isLoading turns false, so the unload never starts while
        // the scene is still loading.
        while (isLoading)
        {
            yield return null;
        }
        yield return SceneManager.UnloadSceneAsync(loadScene);
        // isStoping is cleared before the handler runs, so the handler sees the stop as finished.
        isStoping = false;
        if (stopLoadComplatedHandler != null)
        {
            stopLoadComplatedHandler(this);
        }
    }
}
