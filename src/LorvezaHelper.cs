using UnityEngine;
using System;

[Serializable]
public class LorvezaHelper : MonoBehaviour {
	public static void Create2dLock(GameObject obj) {
		ConfigurableJoint lockObj = (ConfigurableJoint)obj.AddComponent(typeof(ConfigurableJoint));
		lockObj.zMotion = ConfigurableJointMotion.Locked; // The .zMotion stops movement along the z-axis.
		lockObj.angularXMotion = ConfigurableJointMotion.Locked; // The .angularXMotion stops rotation about the x-axis.
		lockObj.angularYMotion = ConfigurableJointMotion.Locked; // The .angularYMotion stops rotation about the y-axis.
		lockObj.configuredInWorldSpace = true;
	}

// Pins two objects together
	public static void PinObjects(GameObject obj, GameObject obj2) {
		ConfigurableJoint pinObj = (ConfigurableJoint)obj.AddComponent(typeof(ConfigurableJoint));
		pinObj.connectedBody = obj2.rigidbody; // Connects the joint to the second object's rigidbody
		pinObj.xMotion = ConfigurableJointMotion.Locked; // The .xMotion stops movement along the x-axis.
		pinObj.yMotion = ConfigurableJointMotion.Locked; // The .yMotion stops movement along the y-axis.
		pinObj.zMotion = ConfigurableJointMotion.Locked; // The .zMotion stops movement along the z-axis.
		pinObj.angularXMotion = ConfigurableJointMotion.Locked; // The .angularXMotion stops rotation about the x-axis.
		pinObj.angularYMotion = ConfigurableJointMotion.Locked; // The .angularYMotion stops rotation about the y-axis.
		pinObj.angularZMotion = ConfigurableJointMotion.Locked; // The .angularZMotion stops rotation about the z-axis.
		pinObj.anchor = Vector3.zero;
		pinObj.configuredInWorldSpace = true;
	}

	// A free-rotational version of true pinning.
	public static void PinObjectsFree(GameObject obj, GameObject obj2) {
		ConfigurableJoint pinObj = (ConfigurableJoint)obj.AddComponent(typeof(ConfigurableJoint));
		pinObj.connectedBody = obj2.rigidbody;
		pinObj.xMotion = ConfigurableJointMotion.Locked;
		pinObj.yMotion = ConfigurableJointMotion.Locked;
		pinObj.zMotion = ConfigurableJointMotion.Locked;
		pinObj.angularXMotion = ConfigurableJointMotion.Locked;
		pinObj.angularYMotion = ConfigurableJointMotion.Locked;
		pinObj.anchor = Vector3.zero;
		pinObj.configuredInWorldSpace = true;
	}

	public void Main () {
	
	}
}
