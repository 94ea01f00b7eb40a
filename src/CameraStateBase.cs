/*
 * Registers this component under stateName with every CameraStateMachine in the scene on Start and
 * re-enable, and unregisters it on disable; subclasses override OnStart and UpdateCamera.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraStateBase : MonoBehaviour 
{
	public string stateName = string.Empty; // The unique name for a camera state.
	public int statePriority = 0; // The higher priority, the higher precedence.

	bool started;

	public void Start ()
	{
		started = true;
		foreach (CameraStateMachine csm in FindObjectsOfType(typeof(CameraStateMachine))) {
			csm.RegisterState(stateName, this);
		}

		OnStart();
	}

	public virtual void OnStart() {}

	public void OnEnable ()
	{
		// Unity calls OnEnable before the first Start, so this guard stops Start and OnEnable from
		// both registering the first time.
		if (!started) return;
		foreach (CameraStateMachine csm in FindObjectsOfType(typeof(CameraStateMachine))) {
			csm.RegisterState(stateName, this);
		}
	}

	public void OnDisable () 
	{
		foreach (CameraStateMachine csm in FindObjectsOfType(typeof(CameraStateMachine))) 
		{ 
			csm.UnregisterState(stateName);
		}
	}

	public virtual void UpdateCamera(Camera camera) 
	{
	}
}
