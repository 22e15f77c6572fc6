/// <summary>
/// Data for one queued banner: its kind, icon, queue priority, message text, a payload for the
/// icon, and move-in, display and move-out times in seconds (defaults 1, 3 and 1).
/// </summary>
public class Banner
{
    public BannerType type;
    public BannerIconType iconType;

    public BannerPriority priority = BannerPriority.kBannerPriorityNormal;

    public string message;

    public object userData;

    public float moveInTime = 1f;

    public float showTime = 3f;//s

    public float moveOutTime = 1f;

    public bool mayTouch = false;

    public Banner(BannerType type,BannerPriority priority,BannerIconType iconType)
    {
        this.type = type;
        this.priority = priority;
        this.iconType = iconType;
    }
    public Banner()
    {

    }
}
