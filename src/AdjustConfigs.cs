public class AdjustConfigs
{
    /// <summary>
    /// 应用唯一标识
    /// </summary>
    public const string appToken = "YOUR_ADJUST_APP_TOKEN";

    /// <summary>
    /// [首次登录成功]
    /// </summary>
    public const string login = "YOUR_LOGIN_EVENT_TOKEN";

    /// <summary>
    /// 付费
    /// </summary>
    public const string buyIAP = "YOUR_PURCHASE_EVENT_TOKEN";

    /// <summary>
    /// 用户每日游戏局数大于等于10局
    /// </summary>
    public const string play10 = "YOUR_PLAY10_EVENT_TOKEN";
}
