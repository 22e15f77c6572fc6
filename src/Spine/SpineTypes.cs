/*
 * Spine runtime enums and interfaces: attachment, blend, path-constraint and texture-wrap modes,
 * plus contracts for per-frame updates, texture loading and timelines applied to a skeleton.
 */
namespace Spine
{
    public enum AttachmentType
    {
        Region = 0,
        Boundingbox = 1,
        Mesh = 2,
        Linkedmesh = 3,
        Path = 4,
    }

    public enum BlendMode
    {
        normal = 0,
        additive = 1,
        multiply = 2,
        screen = 3,
    }

    public interface IUpdatable
    {
        void Update();
    }

    /// <summary>
    /// PositionMode and SpacingMode both have Fixed and Percent members, but with different values,
    /// so convert between them by name, not by number.
    /// </summary>
    public enum PositionMode
    {
        Fixed = 0,
        Percent = 1,
    }

    public enum RotateMode
    {
        Tangent = 0,
        Chain = 1,
        ChainScale = 2,
    }

    public enum SpacingMode
    {
        Length = 0,
        Fixed = 1,
        Percent = 2,
    }

    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }

    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge = 1,
        Repeat = 2,
    }

    public interface Timeline
    {
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
    }
}
