// Stand-in for the Spine runtime (spine-csharp): the animation state of a skeleton, keeping the
// animation set on each track. There is no timeline here, so no event or end is raised.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        public event StartEndDelegate End;
        public event EventDelegate Event;

        readonly Dictionary<int, string> tracks = new Dictionary<int, string>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = animationName;
        }
    }
}
