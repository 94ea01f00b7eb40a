/*
 * Labels the screen's width x height on the GUI, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Debug/Screen Size")]
public class DebugScreenSize : MonoBehaviour {
	
	public void OnGUI() {
		GUI.depth = 500;
		GUILayout.Label(Screen.width + " x " + Screen.height);
	}
	
}
