/*
 * Puts the rigidbody, if any, to sleep in Awake until something wakes it.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Physics/Sleep On Awake")]
public class SleepOnAwake : MonoBehaviour
{
	public void Awake()
	{
		if (rigidbody)
			rigidbody.Sleep();
	}
}
