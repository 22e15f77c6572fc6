/*
 * Drives one seated player's widget. RefreshPlayerView binds it to a PlayerStatusInfo, hooks
 * bank-roll changes to the chip text and resets every per-hand state. Later calls show the hand as
 * it plays: chips bet to the table, the turn timer, the two hole cards as they arrive or are
 * revealed, the dimming and lighting at showdown, the win effect, experience and money gains, and
 * the gift and championship flags. Each card is kept as a byte, suit in the high four bits and
 * rank in the low four, and 0 hides that card.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 坐下的玩家：名字、桌上的筹码、倒计时、底牌、赢牌和经验表现、礼物
/// </summary>
public class PlayerView : MonoBehaviour
{
    [SerializeField] private Text nickNameText;
    [SerializeField] private Text chipsText;
    [SerializeField] private GameObject timer;
    [SerializeField] private GameObject winEffect;
    [SerializeField] private GameObject gift;
    [SerializeField] private GameObject[] bottomPokers = new GameObject[0];
    [SerializeField] private GameObject championshipLastWinnerFlag;

    public Model.PlayerStatusInfo playerInfo;
    public bool isMe;
    public bool isAddedExp;
    private Bet bet;
    /// <summary>
    /// The two hole-card bytes, index 0 for the first card and 1 for the second; a 0 entry means
    /// the card is hidden.
    /// </summary>
    private byte[] bottomPokerValues = new byte[2];

    public void RefreshPlayerView(Model.PlayerStatusInfo info)
    {
        playerInfo = info;
        isMe = Singleton<Player>.Instance.IsMe(info.userId);
        if (nickNameText != null)
        {
            nickNameText.text = info.nickName;
        }
        RefreshChipText(info.BankRoll);
        // Assigned, not added, so this view replaces any handler that was set on the same info
        // before.
        info.playerStatusChangedHandler = type =>
        {
            if (type == PlayerStatusType.kPlayerStatusTypeBankRoll)
            {
                RefreshChipText(playerInfo.BankRoll);
            }
        };
        ResetGiftDirection();
        // Called after playerInfo and isMe are set, so the view is rebound before its timer, cards
        // and win effect are cleared.
        AllStatusReset();
        RefreshChampionshipLastWinnerFlag(info.userId);
    }

    public void RefreshChipText(ulong bankRoll)
    {
        if (chipsText != null)
        {
            chipsText.text = NumberFormatter.ValueToStringIntKMB((uint)bankRoll, true);
        }
    }

    public void PlayerChipIn(Model.PlayerChipInInfo info)
    {
        RefreshChipText(info.bankRollLeft);
        // Nothing moves to the table for a zero bet or when no table handler is registered; the
        // chip text is still updated first.
        if (info.totleChipInValue == 0 || Singleton<RoomEventSystem>.Instance.betFromPlayerToTableHandler == null)
        {
            return;
        }
        // One Bet component is added on the first bet and reused; its seat and total are
        // overwritten before each hand-off.
        if (bet == null)
        {
            bet = gameObject.AddComponent<Bet>();
        }
        bet.seatNo = playerInfo.seatNo;
        bet.totleValue = info.totleChipInValue;
        Singleton<RoomEventSystem>.Instance.betFromPlayerToTableHandler(bet);
    }

    public void StartTimer()
    {
        if (timer != null)
        {
            timer.SetActive(true);
        }
    }

    public void StopTimer()
    {
        if (timer != null)
        {
            timer.SetActive(false);
        }
    }

    public void PokerFlyToPlayer(GameObject flyPoker)
    {
        FlyPoker poker = flyPoker.GetComponent<FlyPokerAnimation>().flyPoker;
        // Packs the card the same way as the Poker byte constructor reads it: a Heart (3) Ace (14)
        // becomes 3 << 4 | 14 = 62.
        bottomPokerValues[poker.IsFirst ? 0 : 1] = (byte)(((int)poker.Suitv << 4) | (int)poker.Rankv);
        ShowBottomPoker(poker.IsFirst ? 0 : 1);
        // The flying card object is destroyed once its value has moved into the seat's own card
        // slot.
        Destroy(flyPoker);
    }

    public void ShowBottomPokers(Model.CompareCardTypePlayerInfo info)
    {
        ShowBottomPokers(info.card1, info.card2);
    }

    public void ShowBottomPokers(byte card1, byte card2)
    {
        bottomPokerValues[0] = card1;
        bottomPokerValues[1] = card2;
        ShowBottomPoker(0);
        ShowBottomPoker(1);
    }

    private void ShowBottomPoker(int index)
    {
        if (index < bottomPokers.Length && bottomPokers[index] != null)
        {
            // A card whose byte is 0 is hidden, but its sprite is still requested, as the back
            // picture.
            bottomPokers[index].SetActive(bottomPokerValues[index] != 0);
            string pokerName = Poker.PokerPictureName(new Poker(bottomPokerValues[index]));
            Image image = bottomPokers[index].GetComponent<Image>();
            // The sprite arrives asynchronously from the "pokers" bundle; the image is captured
            // now, and the null checks cover a failed load or a destroyed image.
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(pokerName, "pokers", this, requester =>
            {
                if (requester != null && image != null)
                {
                    image.sprite = requester.GetSprite(pokerName);
                }
            });
        }
    }

    private void SetBottomPokerColor(int index, Color color)
    {
        if (index < bottomPokers.Length && bottomPokers[index] != null && bottomPokers[index].GetComponent<Image>() != null)
        {
            bottomPokers[index].GetComponent<Image>().color = color;
        }
    }

    public void ShowAllBottomPokersDark()
    {
        SetBottomPokerColor(0, Color.gray);
        SetBottomPokerColor(1, Color.gray);
    }

    /// <summary>
    /// 组成赢牌牌型的手牌亮起（位0、1）
    /// </summary>
    public void ShowWinerHandPokers(Model.CompareCardTypePlayerInfo info, int highLightPokers)
    {
        for (int i = 0; i < 2; i++)
        {
            // Bit i of the mask lights card i; for example a mask of 2 leaves card 0 gray and
            // lights card 1.
            SetBottomPokerColor(i, (highLightPokers & (1 << i)) != 0 ? Color.white : Color.gray);
        }
    }

    public void ShowPlayerWinEffect(Model.CompareCardTypePlayerInfo info)
    {
        if (winEffect != null)
        {
            winEffect.SetActive(true);
        }
    }

    public void AllStatusReset()
    {
        StopTimer();
        // A fresh array zeroes both card values, so a card arriving later starts from hidden
        // slots.
        bottomPokerValues = new byte[2];
        SetBottomPokerColor(0, Color.white);
        SetBottomPokerColor(1, Color.white);
        foreach (GameObject poker in bottomPokers)
        {
            if (poker != null)
            {
                poker.SetActive(false);
            }
        }
        if (winEffect != null)
        {
            winEffect.SetActive(false);
        }
    }

    public void ShowPlayerAddExp(int addExp, float delay)
    {
        // isAddedExp lets the gain show only once, and a zero or negative gain is ignored; this
        // reset path does not clear the flag.
        if (isAddedExp || addExp <= 0)
        {
            return;
        }
        isAddedExp = true;
        // The effect runs after the delay through ScheduledDispatcher, reading the position at
        // that later time.
        ScheduledDispatcher.Instance.Dispatch(this, delay, delegate
        {
            EffectManager.ShowPlayerAddExp(gameObject, (byte)addExp, isMe, GetComponent<RectTransform>().anchoredPosition);
        });
    }

    public void ShowPlayerAddMoney(ulong chipValue)
    {
        EffectManager.ShowPlayerAddMoney(gameObject, (long)chipValue, GetComponent<RectTransform>().anchoredPosition);
    }

    public void RaiseChips(ulong chipValue)
    {
        RefreshChipText(playerInfo.BankRoll);
    }

    /// <summary>
    /// 礼物放在靠桌子中间的一侧
    /// </summary>
    public void ResetGiftDirection()
    {
        if (gift != null && GetComponent<RectTransform>() != null)
        {
            float x = GetComponent<RectTransform>().anchoredPosition.x;
            // A seat right of centre (x > 0) gets its gift at -80, and any other seat at +80, so
            // the gift faces the table's middle.
            gift.GetComponent<RectTransform>().anchoredPosition = new Vector2(x > 0 ? -80f : 80f, 0f);
        }
    }

    public void BuyGift(uint giftId)
    {
        if (gift != null)
        {
            gift.SetActive(giftId != 0);
        }
    }

    public void RefreshChampionshipLastWinnerFlag(uint userId)
    {
        if (championshipLastWinnerFlag != null)
        {
            Model.ChampionshipLastWinnerInfo winners = Singleton<ChampionshipManager>.Instance.lastWinnerInfo;
            // With no winner info loaded the flag stays hidden.
            championshipLastWinnerFlag.SetActive(winners != null && winners.userIds.Contains(userId));
        }
    }
}
