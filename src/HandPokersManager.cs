/*
 * Holds one hand-card display per seat and shows or hides each seat's cards in response to room
 * events. Init loads the "HandPokers" prefab, adds one instance per seat to the inherited objects
 * list in seat order, and positions it; later handlers index that list by seat number. When the
 * room state value is 1 at load time, the local player's cards are hidden and other listed
 * players' cards are shown. Fly-card animations that arrive here either set a seat's face-down
 * card or are forwarded as a known card.
 */
using UnityEngine;

public class HandPokersManager : LayerController {

    /// <summary>
    /// Used both as the bundle entry name and as the prefab name requested from it.
    /// </summary>
    public const string handPokerAssetName = "HandPokers";

    // Use this for initialization
    void Start () {
        Init();
        Singleton<RoomEventSystem>.Instance.getHandPokersHandler += GetPlayerHandPokers;
        Singleton<RoomEventSystem>.Instance.hideHandPokersHandler += HidePlayerHandPokers;
        Singleton<RoomEventSystem>.Instance.hideHandPokersObjectHandler += HideHandPokerObject;
        Singleton<RoomEventSystem>.Instance.hideAllHandPokersHandler += HideAllHandPokers;
        Singleton<RoomManager>.Instance.playerStandupHandler += PlayerStandup;
        Singleton<RoomManager>.Instance.popPlayerHandler += PopPlayer;
    }

    public void Init()
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(handPokerAssetName, LayerController.category, requester =>
        {
            if (requester == null || this == null)
                return;
            Object prefab = requester.GetObject(handPokerAssetName);
            if (prefab != null)
            {
                for (byte i = 0; i < Singleton<RoomDataCenter>.Instance.maxPlayers.Value; ++i)
                {
                    GameObject handPoker = Instantiate(prefab) as GameObject;
                    // Added straight to objects, so index i in the list is seat i.
                    objects.Add(handPoker);
                    handPoker.transform.SetParent(gameObject.transform, false);
                    handPoker.GetComponent<RectTransform>().anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetHandPokerPosition(i, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 手牌布局
                    // Called once with true and once with false, the same pair of flags
                    // HideHandPoker takes for the first and second card.
                    handPoker.GetComponent<HandPokers>().ShowHandPoker(true, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, i);
                    handPoker.GetComponent<HandPokers>().ShowHandPoker(false, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, i);
                }
                // Only seated players in playersStatus are visited, so empty seats keep the state
                // left by the two calls above.
                if (Singleton<RoomDataCenter>.Instance.state.Value == 1)
                {
                    foreach (Model.PlayerStatusInfo player in Singleton<RoomDataCenter>.Instance.players.playersStatus)
                    {
                        if (Singleton<Player>.Instance.IsMe(player.userId))
                            HideHandPoker(player.seatNo, true);
                        else
                            HideHandPoker(player.seatNo, false);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Applies hide to both cards of every seat but leaves the objects themselves active.
    /// </summary>
    public void HideAllHandPokers(bool hide) {
        foreach (var handPoker in objects) {
            handPoker.GetComponent<HandPokers>().HideHandPoker(true, hide);
            handPoker.GetComponent<HandPokers>().HideHandPoker(false, hide);
        }
    }

    // 隐藏手牌
    public void HideHandPoker(byte seatNo, bool hide) {
        // Seats past the end of the list are ignored, so a stand-up or pop for a seat without an
        // object does nothing.
        if (objects.Count > seatNo)
        {
            GameObject handPoker = objects[seatNo];
            handPoker.GetComponent<HandPokers>().HideHandPoker(true, hide);
            handPoker.GetComponent<HandPokers>().HideHandPoker(false, hide);
        }
    }

    // 隐藏手牌对象
    public void HideHandPokerObject(GameObject flyPokerObj, bool hide)
    {
        FlyPokerAnimation anim = flyPokerObj.GetComponent<FlyPokerAnimation>();
        // A card with both suit and rank Unknown is face down. The first or second slot, chosen by
        // IsFirst, is set on that seat, and the animation object is destroyed here.
        if (anim.flyPoker.Suitv == Poker.Suit.Unknown && 
            anim.flyPoker.Rankv == Poker.Rank.Unknown &&
            objects.Count > anim.flyPoker.seatNo)
        {
            GameObject handPoker = objects[anim.flyPoker.seatNo];
            handPoker.GetComponent<HandPokers>().HideHandPoker(anim.flyPoker.IsFirst, hide);
            Destroy(flyPokerObj);
        }
        else if (anim.flyPoker.Suitv != Poker.Suit.Unknown && anim.flyPoker.Rankv != Poker.Rank.Unknown)
        {
            Singleton<RoomEventSystem>.Instance.SendPlayerGetFlyPokerEvent(flyPokerObj);
        }
    }

    public void PopPlayer(Model.PopPlayersInfo info)
    {
        // info.players holds PopPlayer entries in the order they were decoded from the pop
        // message.
        foreach (Model.PopPlayer popPlayer in info.players)
        {
            HideHandPoker(popPlayer.seatNo, true);
        }
    }


    /// <summary>
    /// 玩家起身
    /// </summary>
    public void PlayerStandup(Model.PlayerStandUpInfo info)
    {
        HideHandPoker(info.seatNo, true);
    }

    // 获取玩家手牌
    private GameObject GetPlayerHandPokers(byte seatNo)
    {
        // Returns null for a seat that has no object, so handlers of getHandPokersHandler must
        // check for it.
        if (seatNo < objects.Count)
        {
            return objects[seatNo];
        }
        return null;
    }

    // 隐藏玩家手牌(座位号)
    public void HidePlayerHandPokers(byte seatNo, bool hide)
    {
        HideHandPoker(seatNo, hide);
    }

    public override void Reload()
    {
        Init();
    }

    /// <summary>
    /// After the local player sits, each object resets its rotation and is moved to the layout
    /// position for its seatNo.
    /// </summary>
    public override void SelfSitdown()
    {
        foreach (var obj in objects)
        {
            Log.PrintLog("hand poker self sitdown");
            // 布局
            RectTransform rect = obj.GetComponent<RectTransform>();
            HandPokers component = obj.GetComponent<HandPokers>();
            component.SelfSitdownResetQuaternion();
            rect.anchoredPosition = Singleton<RoomLayoutManager>.Instance.GetHandPokerPosition(component.seatNo, Singleton<RoomDataCenter>.Instance.maxPlayers.Value); // 手牌布局
        }
    }

    public override void RemoveHandlers()
    {
        // Removes all six subscriptions that Start made.
        Singleton<RoomEventSystem>.Instance.getHandPokersHandler -= GetPlayerHandPokers;
        Singleton<RoomManager>.Instance.playerStandupHandler -= PlayerStandup;
        Singleton<RoomManager>.Instance.popPlayerHandler -= PopPlayer;
        Singleton<RoomEventSystem>.Instance.hideHandPokersHandler -= HidePlayerHandPokers;
        Singleton<RoomEventSystem>.Instance.hideHandPokersObjectHandler -= HideHandPokerObject;
        Singleton<RoomEventSystem>.Instance.hideAllHandPokersHandler -= HideAllHandPokers;
    }

    public override void Clear()
    {
    }
}
