/// <summary>
/// 选择使用 Facebook 名字还是昵称的弹框信息
/// </summary>
public class SelectNameTipPopupInfo : PopupInfo
{
    public string gender;
    public string city;

    /// <summary>
    /// Sets type SelectNickNameTip and isQueue false, and passes gender and city through unchanged
    /// for the tip popup.
    /// </summary>
    public SelectNameTipPopupInfo(string gender, string city)
    {
        this.gender = gender;
        this.city = city;
        type = PopupType.SelectNickNameTip;
        isQueue = false;
    }
}
