/*
 * Registers its object's colliders with the single CollisionGroupManager under typeIndex on Start
 * and again on each later enable, moves them between groups through ChangeType and drops them on
 * disable.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Physics/Set Collision Group")]
public class CollisionGroup : MonoBehaviour
{
	public string type = "Everything";
	public int typeIndex = 0;
	public bool useChildren = true;
	
	bool started;
	
	public void Start()
	{
		started = true;
		CollisionGroupManager.instance.Register(this);
	}
	
	public void OnEnable()
	{
		if (started)
			CollisionGroupManager.instance.Register(this);
	}
	
	public void ChangeType( string newType )
	{
		ChangeType(CollisionGroupManager.instance.GetIndexFromType(newType));
	}
	
	/// <summary>
	/// Unregistering before typeIndex changes makes the removal use the old group's list.
	/// </summary>
	public void ChangeType( int newIndex )
	{
		CollisionGroupManager.instance.UnRegister(this);
		typeIndex = newIndex;
		type = CollisionGroupManager.instance.GetTypeFromIndex(typeIndex);
		CollisionGroupManager.instance.Register(this);
	}
	
	public void OnDisable()
	{
		CollisionGroupManager.instance.UnRegister(this);
	}
}
