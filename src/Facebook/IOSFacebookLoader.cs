/*
 * Supplies the iOS Facebook implementation by fetching an IOSFacebook component from
 * FBComponentFactory.
 */
namespace Facebook
{
	public class IOSFacebookLoader : global::FB.CompiledFacebookLoader
	{
		public IOSFacebookLoader() : base() {}

		protected override IFacebook fb
		{
			get
			{
				return FBComponentFactory.GetComponent<IOSFacebook>();
			}
		}
	}
}
