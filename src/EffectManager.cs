/*
 * Spawns short-lived UI effects on poker seats and buttons by asking the AssetManager singleton
 * for a prefab from a named asset bundle, then cloning it under a target GameObject in the load
 * callback. Each static Show method pairs an asset name with a bundle name from the constants
 * below. It then positions and configures the clone through a component the prefab must carry
 * (PlayerAddExp, PlayerAddMoney, WinEffectResetText, DeductChips). Callbacks recheck the request,
 * the loaded object and the target before cloning, so a target destroyed during the fetch is
 * skipped. The winner effect also uses this singleton as owner for delayed fades and destruction
 * through ScheduledDispatcher.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EffectManager : Singleton<EffectManager>
{
    /// <summary>
    /// Bundle names passed to GetAssetBundle; each asset name below must exist in the bundle it is
    /// paired with in the Show methods, or GetObject finds nothing and no effect appears.
    /// </summary>
    public const string roomEffectAssetBundleName = "roomeffects";
    public const string commonEffectAssetBundleName = "commoneffects";
    public const string playerEffectAssetBundleName = "playereffect";
    public const string selfWinEffectAssetBundleName = "selfwineffect";
    public const string vipSitdownEffectAssetBundleName = "vipsitdowneffect";
    public const string otherSitdownEffectAssetBundleName = "sitdowneffect";

    /// <summary>
    /// 点击和特效
    /// </summary>
    public const string clickEffectAssetName = "ClickEffect";

    /// <summary>
    /// 玩家加经验特效
    /// </summary>
    public static string playerAddExpEffectAssetName = ApplicationManager.isLowDevices() ? "AddExpSimpli" : "AddExp";

    /// <summary>
    /// 玩家赢钱特效
    /// </summary>
    public const string playerAddMoneyEffectAssetName = "AddMoney";

    /// <summary>
    /// 玩家赢牌提示特效
    /// </summary>
    public const string playerWinEffectAssetName = "WinEffect";

    /// <summary>
    /// 玩家自己赢牌提示特效
    /// </summary>
    public const string selfWinEffectAssetName = "SelfWinEffect";

    /// <summary>
    /// 其他人坐下的提示特效
    /// </summary>
    public const string otherSitEffectAssetName = "SitdownEffect";

    /// <summary>
    /// VIP坐下的提示特效
    /// </summary>
    public const string vipSitEffectAssetName = "VIPStitdownEffect";

    /// <summary>
    /// 玩家筹码变化效果
    /// </summary>
    public const string raiseAndReduceChipsEffectAssetName = "DeductChips";
    /// <summary>
    /// Bundle used only by ShowChipsChangeEffect, separate from the shared player effect bundle.
    /// </summary>
    public const string raiseAndReduceChipsEffectBundleName = "deductchips";

    public List<GameObject> selfWinEffects = new List<GameObject>();
    public List<GameObject> vipSitdownEffects = new List<GameObject>();
    public List<GameObject> otherSitdownEffects = new List<GameObject>();

    /// <summary>
    /// 点击特效
    /// </summary>
    /// <param name="target"></param>
    public static void ShowClickEffect(GameObject target)
    {
        // Rejected early, but the callback checks target again, since it may be destroyed before
        // the load completes.
        if (target == null)
        {
            Log.PrintLog("target can not null!");
            return;
        }

        // Parenting with worldPositionStays false keeps the prefab's own local position, rotation
        // and scale relative to the target.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(clickEffectAssetName, commonEffectAssetBundleName, (AssetLoadRequest requester) => {
            if (requester != null)
            {
                Object effObj = requester.GetObject(clickEffectAssetName);
                if (effObj != null && target != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    obj.transform.SetParent(target.transform, false);
                }
            }
        }
        );
    }

    /// <summary>
    /// 点击特效到具体值
    /// </summary>
    /// <param name="target"></param>
    /// <param name="position"></param>
    public static void ShowClickEffect(GameObject target, Vector2 position)
    {
        if (target == null)
        {
            Log.PrintLog("target can not null!");
            return;
        }

        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(clickEffectAssetName, commonEffectAssetBundleName, (AssetLoadRequest requester) => {
            if (requester != null)
            {
                Object effObj = requester.GetObject(clickEffectAssetName);
                if (effObj != null && target != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    obj.transform.SetParent(target.transform, false);
                    // Same as the one-argument overload, but the clone is then moved to position in
                    // the target's anchor space; the prefab must have a RectTransform.
                    obj.GetComponent<RectTransform>().anchoredPosition = position;
                }
            }
        }
        );
    }
    
    /// <summary>
    /// 为button设置点击特效
    /// </summary>
    /// <param name="targetParent"></param>
    /// <param name="targetPath"></param>
    public static void ShowClickEffect(GameObject targetParent, string targetPath)
    {
        if (targetPath == null)
        {
            Log.PrintLog("target Button args error!");
            return;
        }

        // FindChild resolves targetPath relative to targetParent, by child name or a
        // slash-separated path such as "Panel/Button"; if nothing matches, no effect is shown.
        Transform targetTrans = targetParent.transform.FindChild(targetPath);
        if (targetTrans)
        {
            GameObject target = targetTrans.gameObject;
            ShowClickEffect(target);
        }
    }

    /// <summary>
    /// 玩家加经验数
    /// </summary>
    /// <param name="isMe"></param>
    public static void ShowPlayerAddExp(GameObject player, byte exp, bool isMe, Vector2 position)
    {
        // The asset name is fixed once, when the static field is initialized: low-end devices get
        // the simplified AddExpSimpli prefab.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(playerAddExpEffectAssetName, playerEffectAssetBundleName, (AssetLoadRequest requester) => {
            if (requester != null)
            {
                Object effObj = requester.GetObject(playerAddExpEffectAssetName);
                if (effObj != null && player != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    RemoveTouchEvents.RemoveRaycastTarget(obj);
                    obj.transform.SetParent(player.transform, false);
                    // Own seat puts the pop-up 250 above position, other seats 170 (165 + 5); for
                    // position (10, 20) that gives (10, 270) or (10, 190).
                    if (isMe)
                    {
                        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x, position.y + 250);
                    }
                    else
                    {
                        obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x, position.y + 165 + 5);
                    }

                    // The prefab must carry PlayerAddExp, which receives the exp value and,
                    // through SetScale, whether this is the own seat.
                    obj.GetComponent<PlayerAddExp>().RefreshExpValue(exp);
                    obj.GetComponent<PlayerAddExp>().SetScale(isMe);
                }
            }
        }
        );
    }

    /// <summary>
    /// 玩家加钱
    /// </summary>
    /// <param name="money"></param>
    public static void ShowPlayerAddMoney(GameObject player, long money, Vector2 position)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(playerAddMoneyEffectAssetName, playerEffectAssetBundleName, (AssetLoadRequest requester) => {
            if (requester != null)
            {
                Object effObj = requester.GetObject(playerAddMoneyEffectAssetName);
                if (effObj != null && player != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    RemoveTouchEvents.RemoveRaycastTarget(obj);
                    // Same 250 vertical offset as the own-seat exp pop-up for every seat, but here
                    // it is set before the clone is parented.
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(position.x, position.y + 250);
                    obj.transform.SetParent(player.transform, false);
                    obj.GetComponent<PlayerAddMoney>().RefreshMoneyValue(money);
                }
            }
        }
        );
    }

    /// <summary>
    /// 玩家赢牌特效
    /// </summary>
    /// <param name="targetPlayer"></param>
    public static void ShowPlayerWin(GameObject targetPlayer, bool isMe, bool fullScreenEffect, byte cardType)
    {
        string assetName = playerWinEffectAssetName;
        string bundleName = playerEffectAssetBundleName;
            // Always the generic WinEffect from the player bundle, for the own seat as well as for
            // others; isMe only changes scale and badge placement.
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, bundleName, (AssetLoadRequest requester) => {
            if (requester != null && targetPlayer != null)
            {
                Object effObj = requester.GetObject(assetName);
                if (effObj != null && requester != null && targetPlayer != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    RemoveTouchEvents.RemoveRaycastTarget(obj);
                    obj.transform.SetParent(targetPlayer.transform, false);

                    WinEffectResetText resetText = obj.GetComponent<WinEffectResetText>();
                    // The winEffect child is shown only on devices not flagged as low-end.
                    if (ApplicationManager.isLowDevices())
                    {
                        resetText.winEffect.SetActive(false);
                    }
                    else
                    {
                        resetText.winEffect.SetActive(true);
                    }

                    // The hand-name badge shows only when a hand type is given (cardType above 0)
                    // and fullScreenEffect is false; otherwise it is hidden.
                    if (cardType > 0 && !fullScreenEffect)
                    {
                        resetText.CardType.SetActive(true);
                        // Alpha is forced to 0 instantly (duration 0), then faded to 1 over one
                        // second, so the badge and its Text child fade in together. The true
                        // argument makes the fade ignore Time.timeScale.
                        resetText.CardType.GetComponent<Image>().CrossFadeAlpha(0, 0, true);
                        resetText.CardType.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(0, 0, true);
                        resetText.CardType.GetComponent<Image>().CrossFadeAlpha(1, 1f, true);
                        resetText.CardType.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(1, 1f, true);
                        // cardType is cast to Config.PokerType and turned into a display name; the
                        // badge must have a direct child named Text.
                        resetText.CardType.transform.FindChild("Text").GetComponent<Text>().text = Utility.CardTypeName((Config.PokerType)cardType);
                        
                        // Other seats put the badge 80 above the effect's origin. The own seat
                        // uses 100 and scales it to 0.8, which partly offsets the 1.5 scale Reset
                        // gives the own seat (1.5 × 0.8 = 1.2 overall).
                        if (!isMe)
                        {
                            resetText.CardType.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,80,0);
                        }
                        else
                        {
                            resetText.CardType.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 100, 0);
                            resetText.CardType.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1f);
                        }
                    }
                    else
                    {
                        resetText.CardType.SetActive(false);
                    }

                    // Timeline: the badge fades in over the first second, begins fading out at 4 s
                    // over one second, and the clone is destroyed at 5 s. The checks skip the fade
                    // if the clone or badge is already gone.
                    Singleton<ScheduledDispatcher>.Instance.Dispatch(Singleton<EffectManager>.Instance, 4f, () => {
                        if (obj != null && resetText.gameObject != null && resetText.CardType != null)
                        {
                            resetText.CardType.GetComponent<Image>().CrossFadeAlpha(0, 1f, true);
                            resetText.CardType.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(0, 1f, true);
                        }
                    });

                    // Scales the whole effect to 1.5 for the own seat and shows the chips object
                    // only when fullScreenEffect is true.
                    resetText.Reset(isMe, fullScreenEffect);

                    // Destroy at 5 s lands just as the one-second fade started at 4 s ends; obj is
                    // checked because the clone may have gone with its seat.
                    Singleton<ScheduledDispatcher>.Instance.Dispatch(Singleton<EffectManager>.Instance, 5, () => {
                        if (obj != null)
                        {
                            Destroy(obj);
                        }
                    });
                }
            }
        }
        );
    }

    /// <summary>
    /// 玩家筹码增减效果
    /// </summary>
    /// <param name="chips"></param>
    /// <param name="isReduce"></param>
    /// <param name="isMe"></param>
    public static void ShowChipsChangeEffect(GameObject target, uint chips, bool isReduce, bool isMe)
    {
        string assetName = raiseAndReduceChipsEffectAssetName;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, raiseAndReduceChipsEffectBundleName, (AssetLoadRequest requester) => {
            if (requester != null && target != null)
            {
                Object effObj = requester.GetObject(assetName);
                if (effObj != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    obj.transform.SetParent(target.transform, false);
                    // Placed at the target's anchor point; DeductChips chooses the text and look
                    // from chips, isReduce and isMe.
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    obj.GetComponent<DeductChips>().RefreshText(chips, isReduce, isMe);
                }
            }
        }
        );
    }

    /// <summary>
    /// 玩家坐下特效
    /// </summary>
    /// <param name="target"></param>
    /// <param name="vipFlag"></param>
    public static void ShowOtherSitEffect(GameObject target, byte vipFlag)
    {
        string assetName = otherSitEffectAssetName;
        string bundleName = otherSitdownEffectAssetBundleName;
        // Any nonzero vipFlag switches both asset and bundle. For example, 0 gives SitdownEffect
        // from sitdowneffect, while 1 or 2 gives VIPStitdownEffect from vipsitdowneffect.
        if (vipFlag != 0)
        {
            assetName = vipSitEffectAssetName;
            bundleName = vipSitdownEffectAssetBundleName;
        }
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(assetName, bundleName, (AssetLoadRequest requester) => {
            if (requester != null && target != null)
            {
                Object effObj = requester.GetObject(assetName);
                if (effObj != null)
                {
                    GameObject obj = Instantiate(effObj) as GameObject;
                    obj.transform.SetParent(target.transform, false);
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        );
    }

    /// <summary>
    /// Unloads only the player effect bundle, so the next exp, money or win effect must fetch it
    /// again through AssetManager.
    /// </summary>
    public static void UnloadAssetBundle_PlayerEffect()
    {
        // Checked so the call does nothing when no AssetManager instance exists.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(playerEffectAssetBundleName);
        }
    }

    /// <summary>
    /// Instance method so it can be assigned as the onDown delegate in ShowPointerDownEffect.
    /// </summary>
    public void OnPointerDown(GameObject go)
    {
        ShowClickEffect(go);
    }

    /// <summary>
    /// 给GameObject添加点击特效
    /// </summary>
    /// <param name="go"></param>
    public static void ShowPointerDownEffect(GameObject go)
    {
        // Assigns rather than adds, so any earlier onDown handler on go is replaced; each later
        // press spawns a click effect under go.
        EventTriggerListener.Get(go).onDown = Singleton<EffectManager>.Instance.OnPointerDown;
    }

}
