/// <summary>
/// 购买问题反馈：打开反馈界面，标题预填收据问题
/// </summary>
public static class PurchaseFeedback
{
    public static void ShowPurchaseFeedback()
    {
        Singleton<FeedbackManage>.Instance.feedbackTitle = LocalizeString.LocalizeStringKey("account_feedback_receipt");
        // Clears the context and sets both fields before ShowFeedbackView, so the view opens with
        // no text left over from an earlier use.
        Singleton<FeedbackManage>.Instance.feedbackContext = string.Empty;
        Singleton<FeedbackManage>.Instance.ShowFeedbackView();
    }
}
