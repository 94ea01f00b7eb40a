/*
 * Applies the gravity vector as a mass-independent acceleration every physics step, alongside any
 * built-in gravity.
 */
using UnityEngine;

using System;

[System.Serializable]
[AddComponentMenu("Library/Physics/Object Gravity")]
public class ObjectGravity : MonoBehaviour
{
	public Vector3 gravity = new Vector3(0, 9.81f * -1, 0);
	
	Rigidbody rigidbodyC;
	
	public void Start()
	{
		if (rigidbodyC.useGravity)
			Debug.LogWarning("UserGravity and real gravity are both on this object", this);
	}
	
	public void FixedUpdate()
	{
		rigidbodyC.AddForce (gravity, ForceMode.Acceleration);
	}
	
	/// <summary>
	/// Start and FixedUpdate use rigidbodyC, which only Main assigns.
	/// </summary>
	public void Main()
	{
		rigidbodyC = rigidbody;
	}
}
