/*
 * Each Update places this object at followThis's position plus offset. Any overridden axis takes
 * overridePosition's value instead.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Set Position")]
public class SetPosition : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public Transform followThis;

	public bool breakParent = true;

	public Vector3 offset;

	public bool xOverride = false;

	public bool yOverride = false;

	public bool zOverride = false;

	public Vector3 overridePosition;

	private Transform transformC;

	public virtual void Awake()
	{
		transformC = transform;
		if (breakParent)
		{
			// Detaching in Awake makes the object a scene root, so it no longer inherits the
			// parent's rotation or scale.
			transformC.parent = null;
		}
	}

	public virtual void Update()
	{
		var target = followThis.position + offset;
		if (xOverride)
		{
			target.x = overridePosition.x;
		}
		if (yOverride)
		{
			target.y = overridePosition.y;
		}
		if (zOverride)
		{
			target.z = overridePosition.z;
		}
		transformC.position = target;
	}
}
