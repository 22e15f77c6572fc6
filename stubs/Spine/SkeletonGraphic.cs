// Stand-in for the Spine runtime (spine-unity): the UI graphic that plays a skeleton's animations.
namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public float timeScale = 1f;

        public AnimationState AnimationState { get; private set; }

        public void Initialize(bool overwrite)
        {
            if (overwrite || AnimationState == null)
            {
                AnimationState = new AnimationState();
            }
        }
    }
}
