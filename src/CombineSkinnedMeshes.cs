/*
 * Merges the skinned meshes found under each direct child into one mesh on the first child's
 * renderer. It joins geometry, weights, bind poses and bones one child at a time. Each merge
 * builds a fresh mesh from the running whole and the next child, then destroys that child's
 * object.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class CombineSkinnedMeshes : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public SkinQuality quality = SkinQuality.Bone2;

	private Mesh[] skinnedMeshes;

	private SkinnedMeshRenderer[] skinnedMeshRenderers;

	/// <summary>
	/// Appends addMesh and addSMR onto baseMesh and baseSMR in newMesh, then points baseSMR at the
	/// result. Vertices are set before triangles so the shifted indices are in range. Bone weights
	/// are offset by baseSMR's bone count before its bones array grows; swapping those steps would
	/// misalign the indices.
	/// </summary>
	public virtual void ConcatenateSkinnedMeshes(Mesh newMesh, Mesh baseMesh, SkinnedMeshRenderer baseSMR, Mesh addMesh, SkinnedMeshRenderer addSMR)
	{
		newMesh.vertices = ArrayHelpers.Concat(baseMesh.vertices, addMesh.vertices);
		newMesh.normals = ArrayHelpers.Concat(baseMesh.normals, addMesh.normals);
		newMesh.tangents = ArrayHelpers.Concat(baseMesh.tangents, addMesh.tangents);
		newMesh.uv = ArrayHelpers.Concat(baseMesh.uv, addMesh.uv);
		newMesh.uv2 = ArrayHelpers.Concat(baseMesh.uv2, addMesh.uv2);
		newMesh.triangles = ArrayHelpers.ConcatTriangles(baseMesh.triangles, baseMesh.vertices.Length, addMesh.triangles);
		newMesh.boneWeights = ArrayHelpers.ConcatBoneWeights(baseMesh.boneWeights, baseSMR.bones.Length, addMesh.boneWeights);
		Matrix4x4[] bindposes = ArrayHelpers.Concat(baseMesh.bindposes, addMesh.bindposes);
		{
			for (int i = 0; i < addMesh.bindposes.Length; i++)
			{
				// Only the appended bind poses are right-multiplied by the root's local-to-world
				// matrix; the base ones are kept as they are.
				bindposes[i + baseMesh.bindposes.Length] = bindposes[i + baseMesh.bindposes.Length] * transform.root.localToWorldMatrix;
			}
		}
		newMesh.bindposes = bindposes;
		baseSMR.bones = ArrayHelpers.Concat(baseSMR.bones, addSMR.bones);
		baseSMR.sharedMesh = newMesh;
		Destroy(addSMR.gameObject);
	}

	public virtual void Start()
	{
		skinnedMeshRenderers = new SkinnedMeshRenderer[transform.childCount];
		skinnedMeshes = new Mesh[transform.childCount];
		int i = 0;
		{
			global::System.Collections.IEnumerator enumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext())
			{
				Transform child = ((Transform)(Transform)global::Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(Transform)));
				// Takes the first renderer found on the child or its descendants, so each child is
				// expected to have one.
				skinnedMeshRenderers[i] = (SkinnedMeshRenderer)child.GetComponentInChildren(typeof(SkinnedMeshRenderer));
				global::UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				skinnedMeshes[i] = skinnedMeshRenderers[i].sharedMesh;
				i++;
			}
		}
		// The first child's renderer receives every merge and keeps its growing bones array, while
		// wholeMesh is replaced by each newly built mesh.
		Mesh wholeMesh = skinnedMeshes[0];
		SkinnedMeshRenderer wholeSMR = skinnedMeshRenderers[0];
		Mesh addMesh = null;
		SkinnedMeshRenderer addSMR = null;
		i = 1;
		for (; i < skinnedMeshes.Length; i++)
		{
			Mesh newWhole = new Mesh();
			addMesh = skinnedMeshes[i];
			addSMR = skinnedMeshRenderers[i];
			ConcatenateSkinnedMeshes(newWhole, wholeMesh, wholeSMR, addMesh, addSMR);
			wholeMesh = newWhole;
		}
		wholeSMR.updateWhenOffscreen = true;
		wholeSMR.quality = quality;
	}
}
