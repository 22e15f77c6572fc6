/// <summary>
/// Facebook 用户更换头像：先提示 Facebook 头像会被替换，选好图片后确认上传
/// </summary>
public static class ChangePhotoFB
{
    /// <summary>
    /// Shows the confirm boxes for changing a player's photo: a tip box that opens the photo
    /// library, and a sure box that uploads the chosen icon. The tip's text depends on whether the
    /// player's user type has a Facebook photo. The info passed in must be a
    /// ChangePhotoFbPopupInfo, or the cast throws. Pressing the right button on the tip sets the
    /// image feature to profile, opens the library, and then runs the popup's sureCallback if it
    /// has one.
    /// </summary>
    public static void ShowChangePhotoFbTip(PopupInfo info)
    {
        ChangePhotoFbPopupInfo photoInfo = (ChangePhotoFbPopupInfo)info;
        string key = PhotoType.IsFacebookPhoto(Singleton<Player>.Instance.playerInfo.userType) ? "change_photo_fb_tip" : "change_photo_tip";
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey(key), string.Empty, false, PopupType.ChangePhotoFbTip, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                Singleton<IOSUtility>.Instance.feature = FeatureImage.profile;
                Singleton<IOSUtility>.Instance.OpenImageSource(IOSUtility.ImageSource.PhotoLibrary);
                if (photoInfo.sureCallback != null)
                {
                    photoInfo.sureCallback();
                }
            }
        });
    }

    public static void SureChangeFBIcon()
    {
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey("change_photo_fb_sure"), string.Empty, false, PopupType.ConfirmChangePhotoFB, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                IOS.iosSDK.UploadPlayerIcon();
            }
        });
    }
}
