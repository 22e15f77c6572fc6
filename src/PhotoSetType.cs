/// <summary>
/// Photo sources, gallery or camera, each with and without a crop variant.
/// </summary>
public enum PhotoSetType
{
    kPhotoFromGalleryCrop = 0,
    kPhotoFromGallery = 1,
    kPhotoFromCameraCrop = 2,
    kPhotoFromCamera = 3,
}
