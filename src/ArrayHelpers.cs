/*
 * Joins two arrays into a new one, with the first array's items before the second's. Two variants
 * also shift the second array's indices so they stay valid in the joined data. The inputs are not
 * modified, and a null argument throws when its Length is read.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ArrayHelpers
{
	public virtual void Main()
	{
	}

	/// <summary>
	/// Joins triangle index lists for meshes whose vertex arrays are joined in the same order, so
	/// verts1Length must be the first mesh's vertex count. Example: arr1 = [0,1,2] from a 4-vertex
	/// mesh and arr2 = [0,1,2] give [0,1,2,4,5,6].
	/// </summary>
	public static int[] ConcatTriangles(int[] arr1, int verts1Length, int[] arr2)
	{
		int[] newArray = new int[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				// The shift makes the second list's indices point at its vertices, which now sit
				// after the first mesh's vertices.
				newArray[i + arr1.Length] = arr2[i] + verts1Length;
			}
		}
		return newArray;
	}

	/// <summary>
	/// Same idea for skin weights: bones1Length is the first renderer's bone count, so the second
	/// weights address bones appended after it. Example: boneIndex0 = 1 with 3 first bones becomes
	/// 4.
	/// </summary>
	public static BoneWeight[] ConcatBoneWeights(BoneWeight[] arr1, int bones1Length, BoneWeight[] arr2)
	{
		BoneWeight[] newArray = new BoneWeight[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
				// All four indices are shifted, including slots whose weight is zero.
				newArray[i + arr1.Length].boneIndex0 += bones1Length;
				newArray[i + arr1.Length].boneIndex1 += bones1Length;
				newArray[i + arr1.Length].boneIndex2 += bones1Length;
				newArray[i + arr1.Length].boneIndex3 += bones1Length;
			}
		}
		return newArray;
	}

	/// <summary>
	/// Plain join. The overloads below copy elements in the same order with no adjustment.
	/// </summary>
	public static Matrix4x4[] Concat(Matrix4x4[] arr1, Matrix4x4[] arr2)
	{
		Matrix4x4[] newArray = new Matrix4x4[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}

	public static Transform[] Concat(Transform[] arr1, Transform[] arr2)
	{
		Transform[] newArray = new Transform[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}

	public static Vector2[] Concat(Vector2[] arr1, Vector2[] arr2)
	{
		Vector2[] newArray = new Vector2[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}

	public static Vector3[] Concat(Vector3[] arr1, Vector3[] arr2)
	{
		Vector3[] newArray = new Vector3[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}

	public static Vector4[] Concat(Vector4[] arr1, Vector4[] arr2)
	{
		Vector4[] newArray = new Vector4[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}

	public static Color[] Concat(Color[] arr1, Color[] arr2)
	{
		Color[] newArray = new Color[arr1.Length + arr2.Length];
		{
			for (int i = 0; i < arr1.Length; i++)
			{
				newArray[i] = arr1[i];
			}
		}
		{
			for (int i = 0; i < arr2.Length; i++)
			{
				newArray[i + arr1.Length] = arr2[i];
			}
		}
		return newArray;
	}
}
