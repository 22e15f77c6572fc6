/*
 * Loads one named scene additively through a coroutine and reports progress through public
 * delegate fields, leaving unloading and cancelling to subclasses. StartLoadScene marks the loader
 * busy, starts Load and fires startLoadHandler. Load waits for the async operation plus half a
 * second, clears the busy state and operation, fires loadComplatedHandler, then tells
 * PopupsManager about the scene change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class SceneLoader : MonoBehaviour
{
    public delegate void StartLoad(SceneLoader loader);

    public delegate void UnloadComplated(SceneLoader loader);

    public delegate void LoadComplated(SceneLoader loader);

    public delegate void StopLoadComplated(SceneLoader loader);

    public SceneLoader.StartLoad startLoadHandler;

    public SceneLoader.LoadComplated loadComplatedHandler;

    public SceneLoader.UnloadComplated unloadComplatedHandler;

    public SceneLoader.StopLoadComplated stopLoadComplatedHandler;

    public string loadScene;

    public AsyncOperation operation;

    protected bool isLoading;

    protected bool isStoping;


    private void Update()
    {
   
    }

    public void StartLoadScene()
    {
        this.isLoading = true;
        // Unity runs a coroutine up to its first yield at once, so operation is already set when
        // startLoadHandler runs.
        base.StartCoroutine(this.Load());
        if (this.startLoadHandler != null)
        {
            this.startLoadHandler(this);
        }
    }

    private IEnumerator Load()
    {
        this.operation = SceneManager.LoadSceneAsync(this.loadScene, LoadSceneMode.Additive);
        yield return this.operation;
        // Adds a fixed half-second pause after the scene finishes loading before completion is
        // reported.
        yield return new WaitForSeconds(0.5f);
        this.isLoading = false;
        this.operation = null;
        if (this.loadComplatedHandler != null)
        {
            this.loadComplatedHandler(this);
        }
        // Runs after the completion handler, so PopupsManager sees the new scene only after
        // listeners have handled it.
        Singleton <PopupsManager>.Instance.ChangeSceneClear(loadScene);
    }

    public void CancelLoad()
    {
        // The stop behaviour comes entirely from the subclass's StopLoad coroutine.
        this.isStoping = true;
        base.StartCoroutine(this.StopLoad());
    }

    public abstract IEnumerator Unload();

    public abstract IEnumerator StopLoad();
}
