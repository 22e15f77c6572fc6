/*
 * Three mesh generator contracts for Spine skeletons: a single-mesh generator with a settable
 * scale, a submesh-set generator working on a range of instructions, and a two-step generator that
 * builds an instruction from a skeleton and then a mesh from that instruction.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity.MeshGeneration
{
    public interface ISimpleMeshGenerator
    {
        float Scale { set; }
        Mesh GenerateMesh(Skeleton skeleton);
        Mesh LastGeneratedMesh { get; }
    }

    public interface ISubmeshSetMeshGenerator
    {
        MeshAndMaterials GenerateMesh(ExposedList<SubmeshInstruction> instructions, int startSubmesh, int endSubmesh);
        bool GenerateNormals { get; set; }
    }

    public interface ISubmeshedMeshGenerator
    {
        SubmeshedMeshInstruction GenerateInstruction(Skeleton skeleton);
        MeshAndMaterials GenerateMesh(SubmeshedMeshInstruction wholeMeshInstruction);
        List<Slot> Separators { get; }
    }
}
