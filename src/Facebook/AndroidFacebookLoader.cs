/*
 * Supplies the Android Facebook component from FBComponentFactory as the loader's IFacebook.
 */
using UnityEngine;

namespace Facebook
{
    public class AndroidFacebookLoader : FB.CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get { return FBComponentFactory.GetComponent<AndroidFacebook>(); }
        }
    }
}
