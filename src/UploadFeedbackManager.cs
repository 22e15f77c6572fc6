/// <summary>
/// 反馈上传：预填的内容和上传结果提示
/// </summary>
public class UploadFeedbackManager : Singleton<UploadFeedbackManager>
{
    /// <summary>
    /// 打开反馈界面时预填的内容
    /// </summary>
    public string msg = string.Empty;

    public void ShowUploadSuccess(bool success)
    {
        // The flag only picks which of two localization keys is used; the localized text then goes
        // to BoxMangager's CreateConfirmBoxOneOkButton.
        string content = LocalizeString.LocalizeStringKey(success ? "account_feedback_success" : "feedback_send_fail");
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(content, string.Empty, false, PopupType.UploadFeedbackView, null);
    }
}
