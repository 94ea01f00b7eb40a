/// <summary>
/// Two trigger components record which GameObjects are inside the trigger, adding them in
/// OnTriggerEnter and removing them in OnTriggerExit. Both skip trigger colliders unless
/// trackOtherTriggers is set, and they also skip any collider listed in ignoreColliders.
/// TriggerTrackByLayer files each object under its layer number and also under -1 for all layers.
/// TriggerTrackMask keeps one list of the objects whose layer passes its LayerMask. GetObjects
/// hands out the live list after passing it through Helpers.ClearArrayListNulls.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Library/Physics/Trigger Track By Layer")]
public class TriggerTrackByLayer : UnityEngine.MonoBehaviour
{
	/** Set to true to also track trigger colliders inside this trigger. */
	public bool trackOtherTriggers = false;
	
	/** Array of colliders to ignore. */
	public UnityEngine.Collider[] ignoreColliders;
	
	/// <summary>
	/// Maps a layer number to an ArrayList of GameObjects; key -1 holds every tracked object and
	/// cannot clash with Unity layers 0 to 31.
	/// </summary>
	private System.Collections.Hashtable objects = new System.Collections.Hashtable();
	
	
	public void Awake()
	{
		// The -1 list is created up front because both trigger handlers cast and use it without a
		// null check.
		objects[-1] = new System.Collections.ArrayList();
	}
	
	public System.Collections.ArrayList GetObjects(int layer)
	{
		// The stored list itself is returned, so callers see later enters and exits and any change
		// they make alters the tracking; a layer never entered gets a fresh empty list that is not
		// stored.
		System.Collections.ArrayList list = objects[layer] as System.Collections.ArrayList;
		if(list != null)
		{
			Helpers.ClearArrayListNulls(list);
			return list;
		}
		else return new System.Collections.ArrayList();
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if(!trackOtherTriggers && other.isTrigger) return;
		
		foreach(UnityEngine.Collider c in ignoreColliders)
			if(c == other) return;
		
		UnityEngine.GameObject go = other.gameObject;
		// The layer is read at each event, so exit removes the object from the list for its layer
		// at that moment.
		int layer = go.layer;
		
		// update layer tracking
		if(objects[layer] == null) objects[layer] = new System.Collections.ArrayList();
		System.Collections.ArrayList list = objects[layer] as System.Collections.ArrayList;
		// Contains keeps an object that enters through several colliders from being listed twice.
		if(!list.Contains(go)) list.Add(go);
		
		// update all tracking
		list = objects[-1] as System.Collections.ArrayList;
		if(!list.Contains(go)) list.Add(go);
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if(!trackOtherTriggers && other.isTrigger) return;
		
		foreach(UnityEngine.Collider c in ignoreColliders)
			if(c == other) return;
		
		UnityEngine.GameObject go = other.gameObject;
		int layer = go.layer;
		
		System.Collections.ArrayList list = objects[-1] as System.Collections.ArrayList;
		list.Remove(go);
		
		// A layer nothing has entered has no list, so without this check Remove would be called on
		// null.
		if(objects[layer] != null)
		{
			list = objects[layer] as System.Collections.ArrayList;
			list.Remove(go);
		}
	}
}


[System.Serializable]
[UnityEngine.AddComponentMenu("Library/Physics/Trigger Track Mask")]
public class TriggerTrackMask : UnityEngine.MonoBehaviour
{
	/** Set to true to also track trigger colliders inside this trigger. */
	public bool trackOtherTriggers = false;
	
	/** LayerMask to test objects against. */
	public UnityEngine.LayerMask layer;
	
	/** Array of colliders to ignore. */
	public UnityEngine.Collider[] ignoreColliders;
	
	private System.Collections.ArrayList objects = new System.Collections.ArrayList();
	
	
	public System.Collections.ArrayList GetObjects()
	{
		Helpers.ClearArrayListNulls(objects);
		return objects;
	}
	
	/// <summary>
	/// The layer argument is ignored, so this returns the same list as GetObjects().
	/// </summary>
	public System.Collections.ArrayList GetObjects(int layer)
	{
		return this.GetObjects();
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if(!trackOtherTriggers && other.isTrigger) return;
		
		foreach(UnityEngine.Collider c in ignoreColliders)
			if(c == other) return;
		
		UnityEngine.GameObject go = other.gameObject;
		// Objects whose layer is outside the mask are never added, and the same test on exit skips
		// removing them.
		if(!Helpers.MaskContainsLayer(layer, go.layer)) return;
		
		if(!objects.Contains(go)) objects.Add(go);
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if(!trackOtherTriggers && other.isTrigger) return;
		
		foreach(UnityEngine.Collider c in ignoreColliders)
			if(c == other) return;
		
		UnityEngine.GameObject go = other.gameObject;
		if(!Helpers.MaskContainsLayer(layer, go.layer)) return;
		
		objects.Remove(go);
	}
}
