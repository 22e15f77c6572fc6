/// <summary>
/// 商店弹框：打开时显示的分页（筹码、金币或道具）
/// </summary>
public class StorePopupInfo : PopupInfo
{
    public Config.StoreOpenType openType;

    /// <summary>
    /// Opens as a Store popup on the given tab; it is not queued and is dismissed by a button.
    /// </summary>
    public StorePopupInfo(Config.StoreOpenType type)
    {
        openType = type;
        this.type = PopupType.Store;
        isQueue = false;
        dimissType = DimissType.kDimissTypeButton;
    }
}
