// Stand-in for the Spine runtime (spine-csharp): the skeleton, its slots, events, atlas pages and the
// list type that the game's partial Spine files name.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
    }

    public class Slot
    {
    }

    public class AtlasPage
    {
    }

    /// <summary>An animation event; ToString is its name, as in the runtime.</summary>
    public class Event
    {
        readonly string name;

        public Event(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class ExposedList<T> : List<T>
    {
    }
}
