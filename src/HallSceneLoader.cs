/*
 * Loads the hall scene, whose name Awake sets as loadScene. Unload waits for the asynchronous
 * unload before calling its handler, and StopLoad does the same once any load in progress ends,
 * clearing isStoping before its handler.
 */
using System.Collections;
using UnityEngine.SceneManagement;

public class HallSceneLoader : SceneLoader
{
    private void Awake()
    {
        loadScene = SceneLoaderManager.hallSceneName;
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
        while (isLoading)
        {
            yield return null;
        }
        yield return SceneManager.UnloadSceneAsync(loadScene);
        isStoping = false;
        if (stopLoadComplatedHandler != null)
        {
            stopLoadComplatedHandler(this);
        }
    }
}
