/*
 * Each Update copies a target's rotation and position, wholly or per axis. It then adds a rotation
 * offset and a position offset made of a local part and a world part.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Mimic Transform")]
public class MimicTransform : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public Transform mimicTransform;

	public bool mimicPosition = true;

	public bool mimicPositionX = false;

	public bool mimicPositionY = false;

	public bool mimicPositionZ = false;

	public bool mimicRotation = true;

	public bool mimicRotationX = false;

	public bool mimicRotationY = false;

	public bool mimicRotationZ = false;

	public Vector3 localPositionOffset = Vector3.zero;

	public Vector3 worldPositionOffset = Vector3.zero;

	public Vector3 rotationOffset = Vector3.zero;

	private Transform transformC;

	private Vector3 offset = Vector3.zero;

	public virtual void Awake()
	{
		transformC = transform;
	}

	public virtual void Update()
	{
		if (mimicRotation)
		{
			Quaternion rotation = transform.rotation;
			rotation.eulerAngles = mimicTransform.rotation.eulerAngles + rotationOffset;
			transform.rotation = rotation;
		}
		else
		{
			// Axes that are not mimicked are set to zero before rotationOffset is added, so they
			// do not keep their previous value.
			transform.eulerAngles = new Vector3((!mimicRotationX) ? 0 : mimicTransform.eulerAngles.x, (!mimicRotationY) ? 0 : mimicTransform.eulerAngles.y, (!mimicRotationZ) ? 0 : mimicTransform.eulerAngles.z) + rotationOffset;
		}
		// Last frame's offset is removed first. Without this, axes that are not mimicked would
		// gain the offset every frame: worldPositionOffset (0,1,0) with only X mimicked would
		// raise y by 1 each frame.
		transform.position = transform.position - offset;
		if (mimicPosition)
		{
			transform.position = mimicTransform.position;
		}
		else
		{
			if (mimicPositionX)
			{
				Vector3 position = transform.position;
				position.x = mimicTransform.position.x;
				transform.position = position;
			}
			if (mimicPositionY)
			{
				Vector3 position = transform.position;
				position.y = mimicTransform.position.y;
				transform.position = position;
			}
			if (mimicPositionZ)
			{
				Vector3 position = transform.position;
				position.z = mimicTransform.position.z;
				transform.position = position;
			}
		}
		// localPositionOffset turns with the target, so (0,0,1) always sits one unit along the
		// target's forward.
		offset = (mimicTransform.rotation * localPositionOffset) + worldPositionOffset;
		transform.position = transform.position + offset;
	}
}
