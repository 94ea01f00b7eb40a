/*
 * On Start, turns off collisions between this object's collider and every other collider under
 * root, which defaults to the top of this object's own hierarchy.
 */
using UnityEngine;
using System;

[System.Serializable]
[AddComponentMenu("Library/Physics/Ignore Hierarchy")]
public class IgnoreHierarchy : MonoBehaviour
{
	public Transform root;
	
	public void Start()
	{
		if (collider == null) {
			Debug.Log ("IgnoreHierarchy requires a collider");
			return;
		}
		
		var selfCollider = collider;
		
		if (!root)
			root = transform.root;
		
		Component[] children = root.GetComponentsInChildren(typeof(Collider));
		
		for (int i = 0; i < children.Length; i++)
		{
			if (selfCollider != children[i])
				Physics.IgnoreCollision(selfCollider,(Collider)children[i]);
		}
	}
}
