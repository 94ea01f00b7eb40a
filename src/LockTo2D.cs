/*
 * Adds a ConfigurableJoint on Start that stops movement along z and rotation about x and y,
 * leaving the body to move in x and y and spin about z; Unlock removes the joint and then this
 * component.
 */
using UnityEngine;
using System;

[System.Serializable]
[AddComponentMenu("Library/Physics/Lock to 2D")]


public class LockTo2D : MonoBehaviour
{
	ConfigurableJoint joint;
	
	public void Start()
	{
		Component[] attribs = GetComponents(typeof(LockTo2D));
		if (attribs.Length > 1 && attribs[0] != this) {
			Debug.LogWarning("Multiple Lock to 2D components on one object!", this);
			Destroy(this); //only allow one of them
			return;
		}
		
		if (!rigidbody) {
			Debug.LogWarning("Lock to 2D needs a Rigidbody!", this);
			return;
		}
		
		//create joint
		joint = (ConfigurableJoint)gameObject.AddComponent(typeof(ConfigurableJoint));
		joint.xMotion = ConfigurableJointMotion.Free;
		joint.yMotion = ConfigurableJointMotion.Free;
		
		joint.zMotion = ConfigurableJointMotion.Locked;
		
		joint.angularXMotion = ConfigurableJointMotion.Locked;
		joint.angularYMotion = ConfigurableJointMotion.Locked;
		joint.angularZMotion = ConfigurableJointMotion.Free;
		
		joint.configuredInWorldSpace = true;
	}
	
	public void Unlock()
	{
		if (joint)
			Destroy(joint);
		
		Destroy(this);
	}
}
