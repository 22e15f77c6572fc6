/*
 * Initializes the game's manager singletons once, in Start, in a fixed order, beginning with the
 * Adjust manager that receives the serialized component. initialized turns true only after every
 * call has returned, so other code can poll it to know setup has finished.
 */
using com.adjust.sdk;
using UnityEngine;

public class GameInitializeBase : MonoBehaviour
{
    [SerializeField]
    private Adjust adjust;

    public bool initialized = false;

    void Start()
    {
        Singleton<AdjustManager>.Instance.Init(adjust);
        Singleton<SocketErrorManager>.Instance.Init();
        MonoBehaviorSingleton<ApplicationManager>.Instance.Init();

        Singleton<LevelManager>.Instance.Init();
        Singleton<OnlineAwardManager>.Instance.Init();
        Singleton<BankuptManager>.Instance.Init();
        Singleton<SendChipsManager>.Instance.Init();
        // Reading Instance alone creates the room list manager, which gets no Init call here.
        _ = Singleton<RoomListManager>.Instance;
        Singleton<ActivityManager>.Instance.Init();
        Singleton<ChallengeManager>.Instance.Init();
        Singleton<BannerManager>.Instance.Init();
        Singleton<MessageManager>.Instance.Init();
        Singleton<JackpotManager>.Instance.Init();
        Singleton<ChampionshipManager>.Instance.Init();
        Singleton<ChristmasActivityManager>.Instance.Init();
        Singleton<ChristmasRechargeManager>.Instance.Init();
        Singleton<SlotManager>.Instance.InitSlotManager();
        Singleton<BigSlotManage>.Instance.InitSlotManager();
        Singleton<VersionUpdateManager>.Instance.RequestVersionUpdateXml();

        initialized = true;
    }
}
