/*
 * Shows a daily championship's title, fee and start time, and applies for it on click. info must
 * be set before Start; otherwise the texts keep their prefab content and the button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日锦标赛报名弹框
/// </summary>
[RequireComponent(typeof(Popup))]
public class ChampionshipSignupView : MonoBehaviour
{
    public Model.ChampionshipListInfo.ChampionshipInfo info;
    public GameObject championshipCellView;

    public Text title;
    public Text fee;
    public Text beginTime;

    void Start()
    {
        if (info == null)
        {
            return;
        }
        title.text = NumberFormatter.ValueToStringAddCommaMoney(Utility.GetChampionshipTitle(info.field_type));
        fee.text = LocalizeString.LocalizeStringKey("championship_money") + NumberFormatter.ValueToStringAddCommaMoney(info.fee);
        beginTime.text = LocalizeString.LocalizeStringKey("championship_start_time") + LocalizeTime.TimeFormatHM(info.start_time);
    }

    public void SignupClick()
    {
        if (info == null)
        {
            return;
        }
        // When chips are short, a tip is shown instead of a request. Either way the popup then
        // closes.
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
