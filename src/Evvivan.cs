using System;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan")]
[Serializable]
public class Evvivan : MonoBehaviour {

	public string url;	// The portal's address, a setting of the scene.
	public EvvivanProfile profile = new EvvivanProfile();	// Offline until a login replaces it.
	public static Evvivan instance;

	public void Awake() {
		instance = this;
	}

	public static EvvivanForm GetForm() {
		return new EvvivanForm();
	}
}
