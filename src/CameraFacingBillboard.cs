/*
 * Turns the object each LateUpdate, in edit mode too, to face the main camera, optionally only
 * about the vertical axis.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Camera Facing Billboard")]
[ExecuteInEditMode]
public class CameraFacingBillboard : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public bool yOnly = false;

	public bool oneShot = false;

	public virtual void LateUpdate()
	{
		if (yOnly)
		{
			var diff = (Camera.main.transform.position - transform.position);
			// Only diff.y is kept, so the target is the camera's x and z at this object's height.
			// Example: self (0,0,0) and camera (3,5,4) give target (3,0,4), so the object only
			// yaws.
			diff.x = diff.z = 0;
			transform.LookAt(Camera.main.transform.position - diff);
		}
		else
		{
			transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);
		}
		if (oneShot)
		{
			// Removes this component after its first pass and leaves the last orientation in
			// place.
			Destroy(this);
		}
	}
}
