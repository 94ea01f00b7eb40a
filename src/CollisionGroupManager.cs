/*
 * Decides which colliders collide by named groups: Awake builds, for each group, a list of its
 * registered colliders and lists of the groups that include or exclude it, and Register then turns
 * collisions off against every collider in excluding groups and back on against including ones.
 * Every collider is also kept in group 0, which UnRegister looks up by the name "Everything", so
 * groups[0] must carry that name. Only one manager may exist, reached through instance, and its
 * Awake must run before any CollisionGroup registers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("Physics/Physics Collide Manager")]
public class CollisionGroupManager : MonoBehaviour
{
	public DataCollisionGroup[] groups;
	public Hashtable hashColliders = new Hashtable();
	public Hashtable hashIncludedBy = new Hashtable();
	public Hashtable hashExcludedBy = new Hashtable();
	
	public static CollisionGroupManager instance;
	
	public void Awake()
	{
		//this is an instance
		if (instance != null)
		{
			Debug.LogError("Error:  Already an instance of a manager.  There may only be one.",this);
			// A second manager leaves instance pointing at the first one and builds no tables of
			// its own.
			return;
		}
		instance = this;
		
		//create the hash
		foreach (DataCollisionGroup group in groups)
		{
			hashColliders[group.name] = new ArrayList();
			hashIncludedBy[group.name] = new ArrayList();
			hashExcludedBy[group.name] = new ArrayList();
		}
		
		// All lists exist before this loop, so a group may name groups declared after it; names
		// with no matching group are only logged.
		foreach (DataCollisionGroup group in groups)
		{
			foreach (string include in group.includes)
			{
				ArrayList theArray = (ArrayList)hashIncludedBy[include];
				if (theArray != null)
					theArray.Add(group.name);
				else
					Debug.LogError("Unknown physics group: " + include, this);
			}
			
			foreach (string exclude in group.excludes)
			{
				ArrayList theArray = (ArrayList)hashExcludedBy[exclude];
				if (theArray != null)
					theArray.Add(group.name);
				else
					Debug.LogError("Unknown physics group: " + exclude, this);
			}
		}
	}
	
	//register
	public void Register( CollisionGroup collisionGroup )
	{
		Register(collisionGroup.typeIndex, collisionGroup.gameObject, collisionGroup.useChildren);
	}
	
	public void Register( int index, GameObject gameObject, bool useChildren )
	{
		if (useChildren) {
			Component[] colliders;
			colliders = gameObject.GetComponentsInChildren(typeof(Collider));
			foreach ( Collider collider in colliders ) {
				Register(index, collider);
			}
		} else {
			Register(index, gameObject.collider);
		}
	}
	
	//Register
	void Register( int index, Collider collider )
	{
		//"Everything" always interacts with everything else
		if (index != 0)
			Register(0, collider);
		
		//get the name
		string type = GetTypeFromIndex(index);
		
		//get params
		DataCollisionGroup group = groups[index];
		
		//register with the group on myself
		ArrayList selfColliders = (ArrayList)hashColliders[type];
		if (!selfColliders.Contains( collider ))
			selfColliders.Add(collider);
		
		//start out as much as I excluded
		ArrayList excludedList = (ArrayList)hashExcludedBy[type];
		// The excluded-by list built in Awake is extended in place with this group's own excludes,
		// so exclusion works both ways and stays for later registrations; Contains keeps names
		// unique. Example: with Bullet excluding Player, a new Player collider ignores Bullet
		// colliders through the Awake entry, and a new Bullet collider ignores Player colliders
		// through this merge.
		foreach (string exclude in group.excludes)
		{
			if (!excludedList.Contains(exclude))
				excludedList.Add(exclude);
		}
		//exclude from everything that should exclude me
		foreach (string listType in excludedList)
		{
			ArrayList listCollider = (ArrayList)hashColliders[listType];
			foreach (Collider other in listCollider)
			{
				// Skips destroyed entries, the collider itself, and inactive objects on either
				// side.
				if (other && collider != other && other.gameObject.active && collider.gameObject.active)
				{
					Physics.IgnoreCollision(collider, other);
				}
			}
		}
		
		//start out with everything I included
		ArrayList includedByList = (ArrayList)hashIncludedBy[type];
		// Includes are applied after excludes, so a group that is both excluded and included ends
		// up colliding.
		foreach (string include in group.includes)
		{
			if (!includedByList.Contains(include))
				includedByList.Add(include);
		}
		//un-exclude from everything that could include me
		foreach (string listType in includedByList)
		{
			ArrayList listCollider = (ArrayList)hashColliders[listType];
			foreach (Collider other in listCollider)
			{
				if (other && collider != other && other.gameObject.active && collider.gameObject.active)
				{
					Physics.IgnoreCollision(collider, other ,false);
				}
			}
		}
	}
	
	public void UnRegister( CollisionGroup collisionGroup )
	{
		UnRegister(collisionGroup.typeIndex, collisionGroup.gameObject, collisionGroup.useChildren);
	}
	
	public void UnRegister( int index, GameObject gameObject, bool useChildren )
	{
		if (useChildren) {
			Component[] colliders;
			colliders = gameObject.GetComponentsInChildren(typeof(Collider));
			foreach ( Collider collider in colliders ) {
				UnRegister(index, collider);
			}
		} else {
			UnRegister(index, gameObject.collider);
		}
	}
	
	void UnRegister( int index, Collider collider )
	{
		//get the name
		string type = GetTypeFromIndex(index);
		
		//unregister
		ArrayList selfColliders = (ArrayList)hashColliders[type];
		selfColliders.Remove(collider);
		
		//get "Everything"
		ArrayList everything = (ArrayList)hashColliders["Everything"];
		
		//stop ignoring collisions with everything
		foreach (Collider other in everything)
		{
			// Every registered collider is also in Everything, so re-enabling against that list
			// clears every ignore this collider had, whichever group set it.
			if (other && other != collider && other.gameObject.active && collider.gameObject.active)
			{
				Physics.IgnoreCollision(collider, other, false);
			}
		}
		
		//remove from everything
		everything.Remove(collider);
	}
	
	public string[] GetTypeNames()
	{
		string[] result = new string[groups.Length];
		for (int index = 0; index < groups.Length; index++)
		{
			result[index] = groups[index].name;
		}
		return result;
	}
	
	public DataCollisionGroup GetCollisionGroup( int id )
	{
		return groups[id];
	}
	
	public DataCollisionGroup GetCollisionGroup( string name )
	{
		return groups[GetIndexFromType(name)];
	}
	
	/// <summary>
	/// Unknown names return 0, which puts the object in the first group.
	/// </summary>
	public int GetIndexFromType(string typeName)
	{
		int index = 0;
		foreach (DataCollisionGroup group in groups)
		{
			if (group.name == typeName)
				return index;
			index++;
		}
		
		//else
		return 0;
	}
	
	public string GetTypeFromIndex(int index)
	{
		return groups[index].name;
	}
}
