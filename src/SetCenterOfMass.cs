/*
 * Overrides the rigidbody's centre of mass with a local-space point in Awake, before any Start.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Physics/Set Center of Mass")]
public class SetCenterOfMass : MonoBehaviour
{
	public Vector3 centerOfMass;
	
	public SetCenterOfMass()
	{
	}
	
	public void Awake()
	{
		rigidbody.centerOfMass = centerOfMass;
	}
}
