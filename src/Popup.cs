/*
 * Keeps a list of popups registered by other code and fades each one in or out every LateUpdate
 * while tracking its target on screen. OnGUI then draws each popup's content in a box at that
 * point.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GUI/Popup/Popup")]
[System.Serializable]
public class Popup : MonoBehaviour {
	public float fadeSpeed = 1;
	public GUISkin guiskin;
	
	private ArrayList popups = new ArrayList();
	private ArrayList toRemove = new ArrayList();
	
	// Singleton popup
	public static Popup instance;
	/// <summary>
	/// Only the first instance becomes the shared instance, and later ones disable themselves.
	/// </summary>
	public void Awake() {
		if (instance) {
			Debug.Log("There can only be one!", this);
			enabled = false;
		} else instance = this;
	}
	
	
	public void RegisterPopup(PopupData data) {
		popups.Add(data);
	}
	
	public void LateUpdate() {		
		// Removals are gathered and applied after the loop, because removing from the list during
		// the foreach would break the enumeration.
		toRemove.Clear();
		// Update popup data positions
		foreach(PopupData data in popups) {
			// Check target
			if (data.target == null) {
				toRemove.Add(data);
				continue;
			}
			if (data.destroy) {	// Hiding, lower alpha
				if (data.alpha>0) {
					// With fadeSpeed 1, a full fade takes about one second.
					data.alpha-= fadeSpeed*Time.deltaTime;
				} else {
					toRemove.Add(data);
					continue;
				}
			} else { // Visual, increase
				if (data.alpha<1) {
					data.alpha+= fadeSpeed*Time.deltaTime;
				}
			}
			data.position = Camera.main.WorldToScreenPoint(data.target.position);
		}
		
		// Remove old popups
		foreach(PopupData data in toRemove) {
			popups.Remove(data);
		}
	}
	
	public void OnGUI() {
		GUI.skin = guiskin;
		
		// Draw popups
		foreach(PopupData data in popups) {
			if (data.position.z < 0) continue; // Not in front of
			
			Color color = GUI.color;
			color.a = data.alpha;
			GUI.color = color;
			
			// Screen y runs up from the bottom while GUI y runs down from the top, so the area's
			// top is Screen.height minus y. The area is centred on the box's fixed width.
			GUILayout.BeginArea(new Rect(data.position.x-guiskin.box.fixedWidth/2, Screen.height-data.position.y, guiskin.box.fixedWidth, Screen.height));
			GUILayout.BeginVertical( guiskin.box, GUILayout.Width(guiskin.box.fixedWidth) );
			GUILayout.Label(data.content);
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
}
