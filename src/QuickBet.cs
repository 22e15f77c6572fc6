/*
 * Shows four quick-bet buttons worth 1, 5, 20 and 50 big blinds and passes the pressed amount to
 * the action board. Init wires the clicks, labels each button with its amount through
 * NumberFormatter.ValueToStringKMB and subscribes to three singleton events, all of which
 * OnDestroy removes. GameBegin relabels the buttons with the blind for the new hand, and the
 * status event shows or hides the panel.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

public class QuickBet : MonoBehaviour
{
    private const uint bet_1_Factor = 1;
    private const uint bet_2_Factor = 5;
    private const uint bet_3_Factor = 20;
    private const uint bet_4_Factor = 50;

    [SerializeField] private Button bet_1;
    [SerializeField] private Button bet_2;
    [SerializeField] private Button bet_3;
    [SerializeField] private Button bet_4;
    [SerializeField] private GameObject bgImage;

    // the big blind that the labels show, that the bets are made of
    private uint blind;


    private void Awake()
    {
        Init();
    }

    private void Start()
    {
    }


    #region Init Data

    /// <summary>
    /// Init
    /// </summary>
    private void Init()
    {
        // Each listener passes the button's object name, so the scene objects must be named
        // BetButton1 to BetButton4 for TouchedBet to find a factor.
        bet_1.onClick.AddListener(() => { TouchedBet(bet_1.gameObject.name); });
        GameObjectUtility.AddClickEffect(bet_1.gameObject);
        bet_2.onClick.AddListener(() => { TouchedBet(bet_2.gameObject.name); });
        GameObjectUtility.AddClickEffect(bet_2.gameObject);
        bet_3.onClick.AddListener(() => { TouchedBet(bet_3.gameObject.name); });
        GameObjectUtility.AddClickEffect(bet_3.gameObject);
        bet_4.onClick.AddListener(() => { TouchedBet(bet_4.gameObject.name); });
        GameObjectUtility.AddClickEffect(bet_4.gameObject);

        // The labels start from the room's big blind: with bigBlind 200 they show the formatted
        // values of 200, 1000, 4000 and 10000.
        blind = Singleton<RoomDataCenter>.Instance.blind.bigBlind;
        GameObjectUtility.ReplaceButtonTextContent(bet_1.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_1_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_2.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_2_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_3.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_3_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_4.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_4_Factor, 2));

        // Applies the current show setting right away, then follows later changes through the
        // handler.
        Singleton<ActionBoardManager>.Instance.quickBetStatusChangedHandler += QuickBetStatusChanged;
        HideQuickBet(!Singleton<ActionBoardManager>.Instance.ShowQuickBet);
        Singleton<RoomManager>.Instance.gameBeginHandler += GameBegin;
        Singleton<RoomEventSystem>.Instance.isQuickBetShowHandler += IsQuickBetShow;
    }

    /// <summary>
    /// A championship blind change takes priority over the room blind, and both the labels and
    /// later bets use whichever blind is picked.
    /// </summary>
    public void GameBegin(GameBeginInfo info)
    {
        blind = 0;
        if (Singleton<ChampionshipManager>.Instance.blindChangeInfo != null)
        {
            blind = Singleton<ChampionshipManager>.Instance.blindChangeInfo.bigBlind;
        }
        else
        {
            blind = Singleton<RoomDataCenter>.Instance.blind.bigBlind;
        }

        GameObjectUtility.ReplaceButtonTextContent(bet_1.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_1_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_2.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_2_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_3.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_3_Factor, 2));
        GameObjectUtility.ReplaceButtonTextContent(bet_4.gameObject,
            NumberFormatter.ValueToStringKMB(blind * bet_4_Factor, 2));
    }

    public void QuickBetStatusChanged(bool show)
    {
        HideQuickBet(!show);
    }

    /// <summary>
    /// The panel and the room chat info alternate: hiding the panel passes true to
    /// ShowRoomChatInfo.
    /// </summary>
    public void HideQuickBet(bool hide)
    {
        bgImage.SetActive(!hide);
        Singleton<ChatManager>.Instance.ShowRoomChatInfo(hide);
    }

    #endregion

    #region Touch Event

    private void TouchedBet(string buttonName)
    {
        // Maps the button name to its factor, and unknown names keep factor 0 so nothing is sent.
        // Example: blind 200 with BetButton3 gives 200 * 20 = 4000.
        uint factor = 0;
        switch (buttonName)
        {
            case "BetButton1":
                factor = bet_1_Factor;
                break;
            case "BetButton2":
                factor = bet_2_Factor;
                break;
            case "BetButton3":
                factor = bet_3_Factor;
                break;
            case "BetButton4":
                factor = bet_4_Factor;
                break;
        }

        if (factor != 0)
        {
            ulong bet = blind * factor;
            Singleton<ActionBoardManager>.Instance.SelectQuickBet(bet);
        }
    }

    #endregion


    private void Update()
    {
    }

    private void OnDestroy()
    {
        // Removes every handler added in Init so the singletons keep no reference to this
        // destroyed panel.
        Singleton<ActionBoardManager>.Instance.quickBetStatusChangedHandler -= QuickBetStatusChanged;
        Singleton<RoomManager>.Instance.gameBeginHandler -= GameBegin;
        Singleton<RoomEventSystem>.Instance.isQuickBetShowHandler -= IsQuickBetShow;
    }

    /// <summary>
    /// Answers RoomEventSystem's query by whether the panel background is active.
    /// </summary>
    public bool IsQuickBetShow()
    {
        return bgImage.activeSelf;
    }
}
