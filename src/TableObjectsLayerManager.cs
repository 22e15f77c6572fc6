/*
 * Creates the main pot display on the table layer and shows the add-friend envelope. InitPot
 * destroys any previous pot, loads a new one from the "MainPot" asset and sets its value from the
 * room's pool data; Reload repeats this. The envelope is shown on every InitPot and whenever the
 * room event system raises showEnvelopeHandler.
 */
using UnityEngine;

public class TableObjectsLayerManager : LayerController {


	// Use this for initialization
	void Start () {
		InitPot ();
        Singleton<RoomEventSystem>.Instance.showEnvelopeHandler += ShowAddFriendMsg;
	}

    public BetsLayerManager betsLayerManager;
    public HandPokersManager handPokersManager;
    public MakersLayerManager makersLayerManager;
    public GameObject mainPot;

    // 初始化底池
    private void InitPot() {
        if (mainPot != null)
        {
            Destroy(mainPot);
        }
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("MainPot", LayerController.category, this,
            requester =>
        {
            if (requester == null || this == null)
                return;

            Object prefab = requester.GetObject("MainPot");
            if (prefab != null)
            {
                GameObject pot = Instantiate(prefab) as GameObject;
                mainPot = pot;
                pot.transform.SetParent(gameObject.transform, false);
                // A new pot starts at pools.willChangeToValue from the room data.
                pot.GetComponent<MainPot>().ResetPotValue(Singleton<RoomDataCenter>.Instance.pools.willChangeToValue);
            }
        });
        // 加好友
        ShowAddFriendMsg();
    }

    public void ShowAddFriendMsg() {
        // 加好友
        if (this != null)
        {
            Vector2 position = new Vector2(-230f, -350f);
            Singleton<AddFriendManager>.Instance.ShowEnvelope(gameObject, position);
        }
    }

    public override void Reload()
    {
        InitPot();
    }

    public override void RemoveHandlers()
    {
        Singleton<RoomEventSystem>.Instance.showEnvelopeHandler -= ShowAddFriendMsg;
    }

    public override void SelfSitdown()
    {
    }

    public override void Clear() {

    }
}
