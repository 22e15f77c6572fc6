/// <summary>
/// 确认修改昵称的弹框信息
/// </summary>
public class SureChangeNamePopupInfo : PopupInfo
{
    public string nickName;
    public string gender;
    public string city;

    /// <summary>
    /// Carries the chosen nickname, with gender and city, to the SureChangeNameTip popup, which is
    /// not queued.
    /// </summary>
    public SureChangeNamePopupInfo(string nickName, string gender, string city)
    {
        this.nickName = nickName;
        this.gender = gender;
        this.city = city;
        type = PopupType.SureChangeNameTip;
        isQueue = false;
    }
}
