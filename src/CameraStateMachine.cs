using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class CameraStateMachine : MonoBehaviour 
{
	private Camera cameraC;
	
	private Hashtable states;
	private ArrayList activeStates;
	private CameraStateBase currentState;
	
	public CameraStateMachine() 
	{
		states = new Hashtable();
		activeStates = new ArrayList();
		currentState = null;
	}
	
	// Add a camera state to the registry.
	public void RegisterState(string stateName, CameraStateBase stateObject) 
	{
		if (states[stateName] != null) 
		{
			Debug.LogWarning( stateName + " is already registered. RegisterState ignored.");
		} 
		else 
		{
			states.Add(stateName, stateObject);
		}
	}
	
	// Update a camera state to the registry.
	public void UpdateState(string stateName, CameraStateBase stateObject) 
	{
		if (states[stateName] == null) 
		{
			Debug.LogWarning(stateName + " is not registered. UpdateState ignored.");
		} 
		else 
		{
			states[stateName] = stateObject;
		}
	}

	// Remove a camera state from the registry.
	public void UnregisterState(string stateName) 
	{
		if (states[stateName] == null) 
		{
			Debug.LogWarning(stateName + " is not registered. UnregisterState ignored."); 
		} 
		else 
		{
			// If active, deactivate it (the camera is not reset to its original position).
			if (activeStates.Contains(states[stateName])) 
			{
				activeStates.Remove(states[stateName]);
				RefreshCurrentState();			
			}
		
			states.Remove(stateName);
		}
	}
	
	// Check if a camera state is registered.
	public bool IsStateRegistered(string stateName) 
	{
		if (states[stateName] != null) return true; else return false;
	}

	// Start a camera state
	public void StartState(string	 stateName) 
	{
		if (states[stateName] == null) 
		{
			Debug.LogWarning(stateName + " does not exist. StartState ignored.");
		} 
		else if (activeStates.Contains(states[stateName])) 
		{
			Debug.LogWarning(stateName + " already active. StartState ignored.");
		} 
		else 
		{
			activeStates.Add(states[stateName]);
			RefreshCurrentState();
		}	
	}
	
	// Stop a camera state
	public void StopState(string stateName) 
	{
		if (states[stateName] == null) 
		{
			Debug.LogWarning(stateName + " does not exist. StopState ignored.");
		} 
		else if (!activeStates.Contains(states[stateName])) 
		{
			Debug.LogWarning(stateName + " not active. StopState ignored.");
		} 
		else 
		{
			activeStates.Remove(states[stateName]);
			RefreshCurrentState();
		}
	}

	// Check if a specific camera state is activated
	public bool IsStateActive(string stateName) 
	{
		if (states[stateName] == null) 
		{
			Debug.LogWarning(stateName + " does not exist. IsActiveState is false.");
			return false;
		} 
		else if (activeStates.Contains(states[stateName])) return true; else return false;
	}
	
	// Returns the current active state.
	public CameraStateBase CurrentState() { return currentState; }

	public void Awake() 
	{
		cameraC = this.camera;
		
		OnAwake();
	}
	
	public virtual void OnAwake() {}
	
	// Responsible for positioning the camera with the camera state.
	public void LateUpdate() {
		if (currentState) 
		{
			currentState.UpdateCamera(cameraC);
		}
	}
	
	// Private helper function for retrieving the highest priority state to set as the current state.
	private void RefreshCurrentState() 
	{
		currentState = null; // Reset the current state.
		
		foreach (CameraStateBase activeState in activeStates) {
			if (!currentState || activeState.statePriority > currentState.statePriority) {
				currentState = activeState;
			}
		}
		
	}
	
}
