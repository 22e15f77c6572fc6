/// <summary>
/// 更换头像前的提示（Facebook 头像会被替换）的弹框信息
/// </summary>
public class ChangePhotoFbPopupInfo : PopupInfo
{
    /// <summary>
    /// A non-queued popup info of the photo-change tip type. It carries the action run after the
    /// tip's right button opens the photo library.
    /// </summary>
    public System.Action sureCallback;

    public ChangePhotoFbPopupInfo(System.Action sureCallback)
    {
        this.sureCallback = sureCallback;
        type = PopupType.ChangePhotoFbTip;
        isQueue = false;
    }
}
