/// <summary>
/// Tells which feature an image is for, profile or feedback; NULL (0) is the default value.
/// </summary>
public enum FeatureImage
{
    NULL = 0,
    profile = 1,
    feedback = 2,
}
