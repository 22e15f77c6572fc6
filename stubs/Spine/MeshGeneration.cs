// Stand-in for the Spine runtime (spine-unity): the mesh-generation types that the game's partial
// Spine interfaces name.
namespace Spine.Unity.MeshGeneration
{
    public struct MeshAndMaterials
    {
    }

    public class SubmeshedMeshInstruction
    {
    }

    public struct SubmeshInstruction
    {
    }
}
