// The boot scene, as the Unity player would load it: its root objects, their components, and the
// [SerializeField] fields that the scene file sets, set before the objects wake.
using System.Collections.Generic;
using System.Reflection;
using com.adjust.sdk;
using UnityEngine;
using UnityEngine.UI;

public static class BootScene
{
    /// <summary>
    /// Every root object that Load creates, kept so the final loop can activate them together once
    /// all fields are wired.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Load()
    {
        // Cleared first so that a repeated Load only activates the objects it made itself.
        roots.Clear();
        Adjust adjust = Root<Adjust>("Adjust");
        GameInitializeBase gameInitialize = Root<GameInitializeBase>("GameInitialize");
        Set(gameInitialize, "adjust", adjust);

        Root<DevelopmentManager>("DevelopmentManager");
        Root<ApplicationManager>("ApplicationManager");

        PopupCanvas popupCanvas = Root<PopupCanvas>("PopupCanvas");
        BannerCanvas bannerCanvas = Root<BannerCanvas>("BannerCanvas");
        GameObject bannerLayers = Child(bannerCanvas.gameObject, "BannerLayers");
        // BannerLayers gets a RectTransform child named Target; passing false to SetParent keeps
        // its local values instead of its world position.
        new GameObject("Target", typeof(RectTransform)).transform.SetParent(bannerLayers.transform, false);
        Set(bannerCanvas, "bannerLayerParent", bannerLayers);

        LoadingCanvas loading = Root<LoadingCanvas>("LoadingCanvas");
        Set(loading, "progressSlider", Child(loading.gameObject, "Slider").AddComponent<Slider>());

        TaskManager taskManager = Root<TaskManager>("TaskManager");
        SceneLoaderManager sceneLoaderManager = Root<SceneLoaderManager>("SceneLoaderManager");
        Set(sceneLoaderManager, "loading", loading);
        Set(sceneLoaderManager, "taskManager", taskManager);

        LoginManager loginManager = Root<LoginManager>("LoginManager");
        Set(loginManager, "phpLoginObj", Child(loginManager.gameObject, "PHPLogin"));
        SocketManager socketManager = Root<SocketManager>("SocketManager");

        DevelopmentController development = Root<DevelopmentController>("DevelopmentController");
        // Each pair names a DevelopmentController field and the child that fills it: the btn1
        // field gets child "1", whose click calls TouchedButton("1").
        foreach (string[] button in new[] { new[] { "beginEnd", "BeginEnd" }, new[] { "btn1", "1" }, new[] { "btn2", "2" }, new[] { "btn3", "3" }, new[] { "btn4", "4" } })
        {
            Button b = Child(development.gameObject, button[1]).AddComponent<Button>();
            string name = button[1];
            b.onClick.AddListener(() => development.TouchedButton(name));
            Set(development, button[0], b);
        }

        // the object that the code finds by name and the native side sends its messages to
        GameObject dontDestory = Root<IOS>("DontDestory").gameObject;
        // These components share the IOS object, so they all wake when that object activates.
        dontDestory.AddComponent<IOSVerifyReceipt>();
        dontDestory.AddComponent<GetPhoto>();
        dontDestory.AddComponent<PurchaseCallback>();
        dontDestory.AddComponent<FBApplink>();

        TexasHoldem texasHoldem = Root<TexasHoldem>("TexasHoldem");
        Set(texasHoldem, "gameInitialize", gameInitialize);
        Set(texasHoldem, "popupCanvas", popupCanvas);
        Set(texasHoldem, "bannerCanvas", bannerCanvas);
        Set(texasHoldem, "loginManager", loginManager);
        Set(texasHoldem, "socketManager", socketManager);
        Set(texasHoldem, "taskManager", taskManager);
        Set(texasHoldem, "sceneLoaderManager", sceneLoaderManager);

        // Objects wake in the order they were created, Adjust first and TexasHoldem last, with
        // every reference already set.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    static T Root<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        // Made inactive before AddComponent so that the component's Awake waits for the final
        // loop.
        go.SetActive(false);
        roots.Add(go);
        return go.AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // false keeps the child's local position at its default rather than adjusting it for the
        // parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Set(Component component, string field, object value)
    {
        // Looks the field up by name on the component's runtime type, public or not. A name that
        // does not exist there, including a private field declared only on a base class, gives
        // null, and the SetValue call throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }
}
