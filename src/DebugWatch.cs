/*
 * On-screen watch list for debug values. The static Add overloads format a value as a string and
 * store it by category and name in the shared instance's table, and OnGUI draws one box per
 * category listing its entries, with both sorted by key. Add does nothing until an instance has
 * run Awake, and Begin and End switch the category used by the overloads that take none. The table
 * is cleared when a level loads or the component is disabled.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[AddComponentMenu( "Library/Debug/Debug Watch" )]
public class DebugWatch : MonoBehaviour 
{
	public Hashtable data = new Hashtable();
	public static DebugWatch instance;
	
	public static string defaultCategory = " Misc";
	
	public static void Add(string category, string name, float	value) {
		if (!instance) return;
		// Three decimals, e.g. 1.5 shows as 1.500.
		Push(category, name,string.Format("{0:0.000}", value));
	}
	public static void Add(string name, float value) { Add(defaultCategory, name, value); }
	
	
	
	public static void Add(string category, string name, int	value) {
		if (!instance) return;
		// Group separators, e.g. 12345 shows as 12,345 in an English culture.
		Push(category, name, string.Format("{0:#,0}", value) );
	}
	public static void Add(string name, int value) { Add(defaultCategory, name, value); }
	
	
	
	public static void Add(string category, string name, bool	value) {
		if (!instance) return;
		Push(category, name, value.ToString());
	}
	public static void Add(string name, bool value) { Add(defaultCategory, name, value); }
	
	
	
	public static void Add(string category, string name, Vector3	value) {
		if (!instance) return;
		Push(category, name, value.ToString());
	}
	public static void Add(string name, Vector3 value) { Add(defaultCategory, name, value); }
	
	
	
	public static void Add(string category, string name, string	value) {
		if (!instance) return;
		Push(category, name, value);
	}
	public static void Add(string name, string value) { Add(defaultCategory, name, value); }
	
	
	
	public static void Add(string category, string name, System.Enum	value) {
		if (!instance) return;
		// Shows the hex value, then each flag name on its own line; e.g. an int enum A | B with
		// value 3 gives 00000003 followed by lines " - A" and " - B".
		string flags = System.Enum.Format(value.GetType(), value, "f");
		flags = flags.Replace(", ", "\n - ");
		flags = System.Enum.Format(value.GetType(), value, "x") + "\n - " + flags;
		
		Push(category, name, flags);
	}
	public static void Add(string name, System.Enum value) { Add(defaultCategory, name, value); }
	
	/// <summary>
	/// Not nested: End always resets to the default category rather than the previous one.
	/// </summary>
	public static void Begin(string category) {
		defaultCategory = category;
	}
	
	public static void End() {
		defaultCategory = " Misc";
	}
	
	private static void Push(string category, string name, string value) {
		Hashtable cat = GetCategory(category);
		
		cat[name] = value;
	}
	
	private static Hashtable GetCategory(string category) {
		if (instance.data[category] != null) return (Hashtable) instance.data[category];
		Hashtable hash = new Hashtable();
		instance.data[category] = hash;
		return hash;
	}
	
	public void Awake() {
		Init();
	}
	
	private void Init() {
		// Only the first instance to wake becomes the shared one; later instances do not replace
		// it.
		if (instance) return;
		
		instance = this;
		data = new Hashtable();
	}
	
	public void OnLevelWasLoaded(int level) {
		data.Clear();
	}
	
	public void OnDisable() {
		data.Clear();
	}
	
	public void OnGUI() {
		if (!instance) return;
		// Drawn only in play mode, and only while Global.instance.debug is set.
		if (Application.isPlaying && !Global.instance.debug) return;
		if (!Application.isPlaying) return;

		GUI.depth = -1000;
		GUILayout.BeginHorizontal();
		foreach (string categoryKey in Helpers.GetSortedHashtableKeys(data))
		{
			GUILayout.BeginVertical("box");
			string output = string.Format("{0}:\n", categoryKey);
			
			Hashtable category = (Hashtable) data[categoryKey];
			
			foreach (string key in Helpers.GetSortedHashtableKeys(category)) {
				string val = (string) category[key];
				output += string.Format("{1}: {0}\n", val, key.PadLeft(0, ' '));	   
			}
		
			GUILayout.Label(output);
			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
	}
}
