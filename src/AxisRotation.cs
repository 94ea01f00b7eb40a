/*
 * Spins the object in place each frame about its own position, around localAxis taken in the
 * object's local space.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Axis Rotation")]
public class AxisRotation : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public Vector3 localAxis = Vector3.forward;

	public float angularFrequency = 30f;

	private Transform transformC;

	public virtual void Start()
	{
		transformC = transform;
	}

	public virtual void Update()
	{
		// RotateAround takes degrees, so angularFrequency is in degrees per second.
		transformC.RotateAround(transformC.position, transformC.TransformDirection(localAxis), angularFrequency * Time.deltaTime);
	}
}
