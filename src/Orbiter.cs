/*
 * Orbits this object around the target's position at speed degrees per second, running in
 * whichever Unity loop the update field selects.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Orbiter")]
public class Orbiter : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public Transform target;

	public EnumOrbiterUpdate update;

	public float speed = 10;

	public Vector3 axis = Vector3.up;

	public bool preserveOrientation = false;

	private Transform transformC;

	public virtual void Start()
	{
		// Cached once here, since DoOrbit reads it every frame.
		transformC = transform;
	}

	public virtual void Update()
	{
		if (update == EnumOrbiterUpdate.Update)
		{
			DoOrbit();
		}
	}

	public virtual void LateUpdate()
	{
		if (update == EnumOrbiterUpdate.LateUpdate)
		{
			DoOrbit();
		}
	}

	public virtual void FixedUpdate()
	{
		if (update == EnumOrbiterUpdate.FixedUpdate)
		{
			DoOrbit();
		}
	}

	private void DoOrbit()
	{
		if (!target)
		{
			return;
		}
		Quaternion r = transformC.rotation;
		// With speed 10 and a 0.02 s frame, this turns 0.2 degrees; it also spins the object
		// itself.
		transformC.RotateAround(target.position, axis, speed * Time.deltaTime);
		if (preserveOrientation)
		{
			// Restoring the saved rotation keeps only the position change.
			transformC.rotation = r;
		}
	}
}
