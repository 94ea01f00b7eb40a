/*
 * Multiplies mass by scaleFactor once on Start, for this rigidbody or, with doChildren, every
 * rigidbody in the hierarchy including this one; mass 2 at factor 1.5 becomes 3.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Physics/Scale Mass")]
public class ScaleMass : MonoBehaviour
{
	public float scaleFactor;
	public bool doChildren = false;
	public ScaleMass()
	{
		scaleFactor = 1;
	}
	
	public void Start()
	{
		if (!doChildren)
		{
			rigidbody.mass = rigidbody.mass * scaleFactor;
		}
		else
		{
			Component[] children;
			children = gameObject.GetComponentsInChildren(typeof(Rigidbody));
			foreach (Rigidbody child in children)
			{
				child.mass = child.mass * scaleFactor;
			}
		}
	}
}
