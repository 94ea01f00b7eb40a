/*
 * Holds one popup's target, content and fade state. It starts transparent at the target's current
 * screen position.
 */
using UnityEngine;

[System.Serializable]
public class PopupData {
	public Transform target;
	public Vector3 position;
	public GUIContent content;
	public float alpha;
	public bool destroy = false;
	
	public PopupData(Transform _target, GUIContent _content) {
		target = _target;
		content = _content;
		position = Camera.main.WorldToScreenPoint(target.position);
		alpha = 0;
	}
}
