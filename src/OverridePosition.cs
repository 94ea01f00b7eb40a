/*
 * Each Update pins the chosen world axes of this object's position to fixed values and leaves the
 * other axes free, so any movement on a pinned axis is undone every frame.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Override Position")]
public class OverridePosition : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public bool xOverride = false;

	public bool yOverride = false;

	public bool zOverride = false;

	public float xPosition = 0f;

	public float yPosition = 0f;

	public float zPosition = 0f;

	private Transform transformC;

	public virtual void Awake()
	{
		transformC = transform;
	}

	public virtual void Update()
	{
		Vector3 position = transformC.position;
		if (xOverride)
		{
			position.x = xPosition;
		}
		if (yOverride)
		{
			position.y = yPosition;
		}
		if (zOverride)
		{
			position.z = zPosition;
		}
		transformC.position = position;
	}
}
