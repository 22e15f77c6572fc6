#if !FB_SDK_DEV_BUILD
namespace Facebook
{
    public class CanvasFacebookLoader : FB.RemoteFacebookLoader
    {
        protected override string className
        {
            get { return "CanvasFacebook"; }
        }
    }
}
#endif
