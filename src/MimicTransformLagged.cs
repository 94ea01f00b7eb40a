/*
 * Eases this object's position and rotation toward a target each frame, and does nothing while no
 * target is set.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Mimic Transform Lagged")]
public class MimicTransformLagged : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public Transform mimicTransform;

	public bool mimicPosition = true;

	public float mimicPositionSpeed = 1;

	public bool mimicRotation = true;

	public float mimicRotationSpeed = 1;

	private Transform transformC;

	public virtual void Awake()
	{
		transformC = transform;
	}

	public virtual void Update()
	{
		if (!mimicTransform)
		{
			return;
		}
		if (mimicPosition)
		{
			// Speeds of 99 or more snap. Otherwise each frame covers speed × deltaTime of the
			// remaining gap: speed 1 at 60 fps closes 1/60 of it, and Lerp clamps that fraction at
			// 1.
			if (mimicPositionSpeed >= 99)
			{
				transformC.position = mimicTransform.position;
			}
			else
			{
				transformC.position = Vector3.Lerp(transformC.position, mimicTransform.position, mimicPositionSpeed * Time.deltaTime);
			}
		}
		if (mimicRotation)
		{
			if (mimicRotationSpeed >= 99)
			{
				transformC.rotation = mimicTransform.rotation;
			}
			else
			{
				transformC.rotation = Quaternion.Slerp(transformC.rotation, mimicTransform.rotation, mimicRotationSpeed * Time.deltaTime);
			}
		}
	}

	public virtual void SetSpeeds(object positionSpeed, object rotationSpeed)
	{
		// Both arguments arrive as object and are unboxed to float.
		mimicPositionSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(positionSpeed);
		mimicRotationSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(rotationSpeed);
	}
}
