/*
 * Shows a single dealer marker on the table layer and moves it to the dealer's seat. Init
 * instantiates the marker once from the "Makers" asset. Both game begin and the restore at load
 * time (room state 1) go through CreatMakers, which records the seat so that SelfSitdown can
 * reposition the marker later. The game-begin subscription made in Start is removed in Clear.
 */
using UnityEngine;

public class MakersLayerManager : LayerController {

    public GameObject makersObj;
    string makersName = "Makers";
    /// <summary>
    /// Holds the last dealer seat passed to CreatMakers, which SelfSitdown reuses. It stays 0 until
    /// the first call.
    /// </summary>
    byte seatNo;

	// Use this for initialization
	void Start () {
		Init();
        Singleton<RoomManager>.Instance.gameBeginHandler += GameBegin;
	}

	// 初始化
	public void Init() {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(makersName, LayerController.category, requester =>
        {
            if (requester == null || this == null)
                return;
            Object prefab = requester.GetObject(makersName);
            if (prefab != null)
            {
                GameObject makers = Instantiate(prefab) as GameObject;
                if (makers == null)
                    return;
                makers.transform.SetParent(gameObject.transform, false);
                makersObj = makers;
                if (Singleton<RoomDataCenter>.Instance.state.Value == 1)
                {
                    CreatMakers(Singleton<RoomDataCenter>.Instance.dealer.Value);
                }
            }
        });
    }

    private void GameBegin(Model.GameBeginInfo info)
    {
        CreatMakers(info.dealerSeatNo);
    }

    private void CreatMakers(byte seatNo)
    {
        this.seatNo = seatNo;
        // If the marker has not loaded yet, only the seat is stored and the marker is positioned
        // by a later call.
        if (makersObj != null)
        {
            makersObj.SetActive(true);
            makersObj.GetComponent<RectTransform>().anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetMakersPosition(seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 庄家标志布局
        }
    }

    public override void Reload()
    {
        // The old marker is destroyed before Init creates a new one, so only one marker exists
        // once the load completes.
        if (makersObj != null)
        {
            Destroy(makersObj);
        }
        Init();
    }

    public override void SelfSitdown()
    {
        if (makersObj)
        {
            makersObj.GetComponent<RectTransform>().anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetMakersPosition(seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 庄家标志布局
        }
    }

    public override void RemoveHandlers()
    {
    }

    public override void Clear()
    {
        makersObj = null;

        Singleton<RoomManager>.Instance.gameBeginHandler -= GameBegin;
    }
}
