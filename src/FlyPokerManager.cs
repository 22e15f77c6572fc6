/*
 * Deals the starting hand. Once the fly-card prefab loads, it creates two flying cards per seated
 * player. It then launches them one by one with growing delays and starts the dealer's deal
 * animation with the card count. Each card that lands fires an event that shows its hand card.
 * flyPokers holds the created cards only until they are launched.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Model;

public class FlyPokerManager : LayerController {
    string flyPokerAssetName = "FlyPoker";
    List<GameObject> flyPokers = new List<GameObject>();

    public FlyPokerManager()
    {

    }

    //飛牌準備，也會創造 發牌員經過動畫
    public void CreatFlyPokers(GameBeginInfo info)
    {
        // The bundle name comes from the inherited category field.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(
            flyPokerAssetName, category, delegate(AssetLoadRequest requester)
            {
                if (requester != null && this != null)
                {
                    var flyPokerPrefab = requester.GetObject(flyPokerAssetName);
                    if (flyPokerPrefab != null)
                    {
                        // Maps seat number to user id; players in info with no entry here get no
                        // cards.
                        var players = Singleton<RoomDataCenter>.Instance.players.GetSitPlayerId(info.players);
                        foreach (var seat in info.players)
                        {
                            if (players.ContainsKey(seat.seatNo))
                            {
                                var userId = players[seat.seatNo];
                                // Only the local player's cards carry real values; everyone else's
                                // cards get 0.
                                if (Singleton<Player>.Instance.IsMe(userId))
                                {//是我的話
                                    //第一張牌值是 info.card1
                                    CreatFlyPoker(true, userId, seat.seatNo, info.card1, flyPokerPrefab);
                                }
                                else
                                {//不是我的話
                                    CreatFlyPoker(true, userId, seat.seatNo, 0, flyPokerPrefab);
                                }
                            }
                        }

                        // A second full pass puts all first cards before all second cards, in
                        // info.players order.
                        foreach (var seat in info.players)
                        {
                            if (players.ContainsKey(seat.seatNo))
                            {
                                var userId = players[seat.seatNo];
                                if (Singleton<Player>.Instance.IsMe(userId))
                                {//是我的話
                                    CreatFlyPoker(false, userId, seat.seatNo, info.card2, flyPokerPrefab);
                                }
                                else
                                {//不是我的話
                                    CreatFlyPoker(false, userId, seat.seatNo, 0, flyPokerPrefab);
                                }
                            }
                        }

                        FlyPokerStartFly();
                    }
                }
            });
    }

    void CreatFlyPoker(bool isFirst, uint userId, byte seatNo, byte pokerValue, UnityEngine.Object prefab)
    {
        GameObject flyPoker = Instantiate(prefab) as GameObject;
        if (flyPoker)
        {
            flyPoker.transform.SetParent(gameObject.transform, false);
            flyPokers.Add(flyPoker);

            FlyPokerAnimation pokerAnim = flyPoker.GetComponent<FlyPokerAnimation>();
            pokerAnim.InitFlyPoker(isFirst, userId, seatNo, pokerValue);
        }
    }

    void FlyPokerStartFly()
    {
        //每次飛牌都比上次多延遲
        var index = 0;
        // Example: three seated players give six cards, launched with delays of 0, 0.1, ..., 0.5
        // s; index ends at 6, the count passed to the dealer.
        while (flyPokers.Count > 0)
        {
            var flyPoker = flyPokers[0];

            // A null entry ends the method at once, leaving later cards in the list and starting
            // no dealer animation.
            if(flyPoker == null)
            {//不會發生
                return;
            }

            var pokerAnim = flyPoker.GetComponent<FlyPokerAnimation>();
            if (pokerAnim != null)
            {
                //延遲發牌
                pokerAnim.CreatFlyPoker(0.1f * index, Singleton<RoomDataCenter>.Instance.maxPlayers.Value, delegate(GameObject obj)
                {
                    if (obj != null)
                    {
                        //手牌在飛牌動畫結束後，顯示出來
                        Singleton<RoomEventSystem>.Instance.SendHideHandPokersObjectEvent(obj, false);
                    }
                });
            }

            // Launched cards leave the list, so it is empty once the loop finishes.
            flyPokers.Remove(flyPoker);
            index++;
        }

        //開始運送撲克的動畫
        if (Singleton<DealerTipManager>.Instance.dealerController != null)
        {
            Singleton<DealerTipManager>.Instance.dealerController.DoAnimation(DealerAnimationType.Deal, index);
        }
    }

    #region override
    public override void Reload()
    {
        // Only cards still in flyPokers, meaning created but not yet launched, are handed to
        // ClearOtherObjects.
        ClearOtherObjects(flyPokers);
    }

    public override void SelfSitdown()
    {
        
    }

    public override void RemoveHandlers()
    {
        
    }

    public override void Clear()
    {
        // Drops the references without destroying the objects.
        flyPokers.Clear();
    }
    #endregion
}
