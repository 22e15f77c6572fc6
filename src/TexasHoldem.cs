/*
 * Startup entry point: it turns off multi-touch and runs a coroutine that waits for each
 * serialized manager's initialized flag in turn, then pauses 0.2 seconds and starts login.
 */
using UnityEngine;
using System.Collections;

public class TexasHoldem : MonoBehaviour
{
    [SerializeField]
    GameInitializeBase gameInitialize;

    [SerializeField]
    PopupCanvas popupCanvas;

    [SerializeField]
    BannerCanvas bannerCanvas;

    [SerializeField]
    LoginManager loginManager;

    [SerializeField]
    SocketManager socketManager;

    [SerializeField]
    TaskManager taskManager;

    [SerializeField]
    SceneLoaderManager sceneLoaderManager;

    void Start() 
    {
        // With this off, Unity reports only one touch at a time.
        Input.multiTouchEnabled = false;

        StartCoroutine(TexasHoldemInitialize());
    }
    

    IEnumerator TexasHoldemInitialize()
    {
        // Each WaitUntil rechecks its flag once per frame; if any flag never turns true, login
        // never starts.
        yield return new WaitUntil(() => { return gameInitialize.initialized; });

        yield return new WaitUntil(() => { return popupCanvas.initialized; });

        yield return new WaitUntil(() => { return bannerCanvas.initialized; });

        yield return new WaitUntil(() => { return taskManager.initialized; });

        yield return new WaitUntil(() => { return sceneLoaderManager.initialized; });
        
        yield return new WaitUntil(() => { return loginManager.initialized; });

        yield return new WaitUntil(() => { return socketManager.initialized; });

        yield return new WaitForSeconds (0.2f);
        loginManager.StartLogin();
        yield return null;
    }

    void Update() 
    {
    }
}
