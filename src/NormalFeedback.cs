/// <summary>
/// 普通问题反馈：打开反馈界面，内容预填 UploadFeedbackManager.msg
/// </summary>
public static class NormalFeedback
{
    public static void ShowNormalFeedback()
    {
        // An empty title replaces whatever was last set, and both fields are filled before
        // ShowFeedbackView is called.
        Singleton<FeedbackManage>.Instance.feedbackTitle = string.Empty;
        Singleton<FeedbackManage>.Instance.feedbackContext = Singleton<UploadFeedbackManager>.Instance.msg;
        Singleton<FeedbackManage>.Instance.ShowFeedbackView();
    }
}
