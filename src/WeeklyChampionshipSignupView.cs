/*
 * Popup that fills its texts with a championship's fee and start time from info and, on signup,
 * applies only if the player's chips cover the fee, otherwise shows a tip; either way the popup
 * then closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 周赛报名弹框
/// </summary>
[RequireComponent(typeof(Popup))]
public class WeeklyChampionshipSignupView : MonoBehaviour
{
    public Model.ChampionshipListInfo.ChampionshipInfo info;
    public GameObject championshipView;

    public Text fee;
    public Text beginTime;

    void Start()
    {
        // info must be set before Start runs; while it is null the texts keep their authored
        // content and SignupClick does nothing.
        if (info == null)
        {
            return;
        }
        fee.text = LocalizeString.LocalizeStringKey("championship_money") + NumberFormatter.ValueToStringAddCommaMoney(info.fee);
        beginTime.text = LocalizeString.LocalizeStringKey("championship_start_time") + LocalizeTime.TimeFormatYMDHM(info.start_time);
    }

    public void SignupClick()
    {
        if (info == null)
        {
            return;
        }
        // Chips equal to the fee are enough to apply.
        if (Singleton<Player>.Instance.GameChips < info.fee)
        {
            NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("championship_no_enough_money_title"));
        }
        else
        {
            Singleton<ChampionshipManager>.Instance.ChampionshipApply(info.field_id);
        }
        Close();
    }

    public void Close()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }
}
