/*
 * Marks the next picked image as feedback on IOSUtility, then opens the photo library.
 */
using UnityEngine;

/// <summary>
/// 从相册选一张反馈图片，选好的图片由 IOS.CameraAndPhotoComplete 读入
/// </summary>
public class GetPhoto : MonoBehaviour
{
    public void GetImage()
    {
        Singleton<IOSUtility>.Instance.feature = FeatureImage.feedback;
        Singleton<IOSUtility>.Instance.OpenImageSource(IOSUtility.ImageSource.PhotoLibrary);
    }
}
