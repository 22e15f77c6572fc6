/*
 * Result popup shown after a Christmas recharge; its text depends on ChristmasRechargeManager
 * counters. rechargeTimes is compared with orderOneFreeActiveTimes (written here as "times") to
 * choose one of three layouts: a one-time first message, a progress message, or a final award
 * message. Chips take precedence over coins in every layout, and the currency chosen is remembered
 * in RechargeType so that "recharge again" opens the matching store tab. Start also sets the
 * button labels and passes false to the back-button delegate. OnDestroy passes true and unloads
 * the bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChristmasRechargeAward : MonoBehaviour
{
    public Button CloseBtn;
    public Button OKBtn;
    public Button RechargeAgainBtn;

    public Text AwardDetails1;
    public Text AwardDetails2;
    public Text AwardTitle1;
    public Text AwardTitle2;
    public Text AwardOK;
    public Text AwardRechargeAgain;

    public GameObject Titles;
    public GameObject AwardDetails;
    public GameObject BgObj;
    public Text Titles1;

    string AwardDetailDes = string.Empty;
    /// <summary>
    /// Defaults to 1 (chips); it stays 1 when both chip and coin amounts are zero or when no layout
    /// branch runs.
    /// </summary>
    int RechargeType = 1;//1:钻石，2：金币

    void Start()
    {
        // The small Titles1 heading is shown at y=208 only while times is still below
        // rechargeTimes; otherwise it is hidden and the Titles group is left to the branches
        // below.
        if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes < Singleton<ChristmasRechargeManager>.Instance.rechargeTimes)
        {
            if (Titles != null)
            {
                Titles.SetActive(false);
            }
            if (Titles1 != null)
            {
                Titles1.gameObject.SetActive(true);
                Titles1.text = LocalizeString.LocalizeStringKey("christmas_recharge_success_title");
                Titles1.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 208, 0);
                GameObjectUtility.ThaiTextFont(Titles1);
            }
        }
        else
        {
            if (Titles1 != null)
            {
                Titles1.gameObject.SetActive(false);
            }
        }
        // First layout: times is 1 and isRecharged is still 0. It is tested before the equality
        // branch, so with times 1, rechargeTimes 1 and isRecharged 0 this layout wins.
        if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes == 1 && Singleton<ChristmasRechargeManager>.Instance.isRecharged == 0)
        {
            // Set at once, so a later popup with times still 1 falls into the progress layout.
            // ChristmasRechargeManager resets it to 0 when the activity time runs out.
            Singleton<ChristmasRechargeManager>.Instance.isRecharged = 1;
            if (AwardDetails1 != null)
            {
                AwardDetails1.text = LocalizeString.LocalizeStringKey("christmas_recharge_success1");
                GameObjectUtility.ThaiTextFont(AwardDetails1);
            }
            if (Singleton<ChristmasRechargeManager>.Instance.rechargeChips > 0)
            {
                RechargeType = 1;
                // Each placeholder is bolded before string.Format fills it, so the formatting
                // wraps the substituted values.
                AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_chips"), "{0}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{2}");
                // {0} is the remaining count rechargeTimes − times, and {1} and {2} both get the
                // chip amount. For example, rechargeTimes 3, times 1 and 5000 chips give 2 and the
                // formatted 5000 twice. The true/false flag passed to ValueToStringAddCommaMoney
                // differs between the chip and coin branches.
                AwardDetailDes = string.Format(AwardDetailDes, (Singleton<ChristmasRechargeManager>.Instance.rechargeTimes - Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes), 
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeChips,true),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeChips,true));
            }
            else if (Singleton<ChristmasRechargeManager>.Instance.rechargeCoins > 0)
            {
                RechargeType = 2;
                AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_coins"), "{0}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{2}");
                AwardDetailDes = string.Format(AwardDetailDes, (Singleton<ChristmasRechargeManager>.Instance.rechargeTimes - Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes), 
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeCoins,false),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeCoins,false));
            }
            // In this layout the fixed success line goes to AwardDetails1 and the formatted
            // message to AwardDetails2, and the block sits at y=−20.
            if (AwardDetails2 != null)
            {
                AwardDetails2.text = AwardDetailDes;
                GameObjectUtility.ThaiTextFont(AwardDetails2);
            }
            if (AwardDetails != null)
            {
                AwardDetails.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -20, 0);
            }
        }
        else if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes < Singleton<ChristmasRechargeManager>.Instance.rechargeTimes)
        {
            if (Singleton<ChristmasRechargeManager>.Instance.rechargeChips > 0)
            {
                RechargeType = 1;
                // times 1 selects the "_chips" key and any other value selects "_chip"; the
                // placeholders and arguments are the same either way.
                if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes == 1)
                {
                    AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_chips"), "{0}");
                }
                else
                {
                    AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_chip"), "{0}");
                }
                    AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                    AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{2}");
                    AwardDetailDes = string.Format(AwardDetailDes, (Singleton<ChristmasRechargeManager>.Instance.rechargeTimes - Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes),
                        NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeChips,true),
                        NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeChips,true));
            }
            else if (Singleton<ChristmasRechargeManager>.Instance.rechargeCoins > 0)
            {
                RechargeType = 2;
                // Same key choice for coins: "_coins" when times is 1, "_coin" otherwise.
                if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes == 1)
                {
                    AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_coins"), "{0}");
                }
                else
                {
                    AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_extra_coin"), "{0}");
                }
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{2}");
                AwardDetailDes = string.Format(AwardDetailDes, (Singleton<ChristmasRechargeManager>.Instance.rechargeTimes - Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeCoins,false),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.rechargeCoins,false));
            }
            if (AwardDetails1 != null)
            {
                AwardDetails1.text = AwardDetailDes;
                GameObjectUtility.ThaiTextFont(AwardDetails1);
            }
            if (AwardDetails != null)
            {
                AwardDetails.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -45, 0);
            }
        }
        else if (Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes == Singleton<ChristmasRechargeManager>.Instance.rechargeTimes)
        {
            if (Titles != null)
            {
                Titles.SetActive(true);
                if (AwardTitle1 != null)
                {
                    AwardTitle1.text = LocalizeString.LocalizeStringKey("christmas_recharge_award_title1");
                    GameObjectUtility.ThaiTextFont(AwardTitle1);
                }
                if (AwardTitle2 != null)
                {
                    AwardTitle2.text = LocalizeString.LocalizeStringKey("christmas_recharge_award_title2");
                    GameObjectUtility.ThaiTextFont(AwardTitle2);
                }
            }
            // Here {0} is the localized congratulations string and {1} is orderOneFreeActiveAward,
            // styled as bold and then sized 62; the recharge amounts are not shown. The chip or
            // coin amount only decides which key and number format are used.
            if (Singleton<ChristmasRechargeManager>.Instance.rechargeChips > 0)
            {
                RechargeType = 1;
                AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_get_chips"), "{0}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                AwardDetailDes = Utility.FormatKeywordSize(AwardDetailDes, "{1}", 62);
                AwardDetailDes = string.Format(AwardDetailDes, LocalizeString.LocalizeStringKey("christmas_recharge_congratulations"),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveAward,true));
            }
            else if (Singleton<ChristmasRechargeManager>.Instance.rechargeCoins > 0)
            {
                RechargeType = 2;
                AwardDetailDes = Utility.FormatKeywordBold(LocalizeString.LocalizeStringKey("christmas_recharge_get_coins"), "{0}");
                AwardDetailDes = Utility.FormatKeywordBold(AwardDetailDes, "{1}");
                AwardDetailDes = Utility.FormatKeywordSize(AwardDetailDes, "{1}", 62);
                AwardDetailDes = string.Format(AwardDetailDes, LocalizeString.LocalizeStringKey("christmas_recharge_congratulations"),
                    NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveAward,false));
            }
            if (AwardDetails1 != null)
            {
                AwardDetails1.text = AwardDetailDes;
                GameObjectUtility.ThaiTextFont(AwardDetails1);
            }
        }
        if (AwardOK != null)
        {
            AwardOK.text = LocalizeString.LocalizeStringKey("christmas_recharge_award_OK");
            GameObjectUtility.ThaiTextFont(AwardOK);
        }

        if (AwardRechargeAgain != null)
        {
            AwardRechargeAgain.text = LocalizeString.LocalizeStringKey("christmas_recharge_again");
            GameObjectUtility.ThaiTextFont(AwardRechargeAgain);
        }
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(false);
        }
    }

    public void CloseBtnClick()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    /// <summary>
    /// The popup is removed first. The store is opened only when BgObj is assigned, and
    /// RechargeType picks the chips or coins tab to match the message shown.
    /// </summary>
    public void RechargeAgainBtnClick()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
        if (BgObj != null)
        {
            if (RechargeType == 1)
            {
                Singleton<StoreManager>.Instance.ShowStoreView(true,BgObj, Config.StoreOpenType.kStoreOpenTypeChips);
            }
            else if (RechargeType == 2)
            {
                Singleton<StoreManager>.Instance.ShowStoreView(true,BgObj, Config.StoreOpenType.kStoreOpenTypeCoins);
            }
        }
    }
    void OnDestroy()
    {
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(true);
        }
        // The AssetManager instance is checked for null before unloading, unlike the other popups
        // in this group.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasrechargeaward");
        }
    }
}
