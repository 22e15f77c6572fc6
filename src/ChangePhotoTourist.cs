/// <summary>
/// 游客更换头像：选好图片后确认上传
/// </summary>
public static class ChangePhotoTourist
{
    /// <summary>
    /// Asks for confirmation before uploading the player's chosen icon. Only the right button
    /// uploads; the left button only closes the box, and there is no close button.
    /// </summary>
    public static void SureChangeTouristIcon()
    {
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey("change_photo_sure"), string.Empty, false, PopupType.ConfirmChangePhotoTourist, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                IOS.iosSDK.UploadPlayerIcon();
            }
        });
    }
}
