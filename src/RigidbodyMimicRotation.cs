/*
 * Each physics step, turns this rigidbody by the same amount that target turned since the last
 * step.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Physics/Rigidbody Mimic Rotation")]
[RequireComponent(typeof(Rigidbody))]
public class RigidbodyMimicRotation : MonoBehaviour
{
	public Transform target;
	
	Quaternion lastRotation;
	
	/// <summary>
	/// Main must set lastRotation before the first FixedUpdate.
	/// </summary>
	public void Main()
	{
		lastRotation = target.rotation;
	}
	
	public void FixedUpdate()
	{
		Quaternion diff = Quaternion.Inverse(lastRotation) * target.rotation;
		lastRotation = target.rotation;
		
		rigidbody.MoveRotation(transform.rotation * diff);
	}
}
