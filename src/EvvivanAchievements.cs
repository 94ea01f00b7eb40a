/*
 * Keeps the unlocked achievement names, replaced wholesale from one comma-separated string; Awake
 * makes the last awoken component the instance.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Achievements")]
[Serializable]
public class EvvivanAchievements : MonoBehaviour {

	public ArrayList unlocked = new ArrayList();
	public static EvvivanAchievements instance;

	public void Awake() {
		instance = this;
	}

	// Keeps the comma-separated names of the unlocked achievements.
	public void LoadAchievements(string achievements) {
		unlocked = new ArrayList();
		// Skipping empty pieces means an empty string gives an empty list.
		foreach (string name in achievements.Split(','))
			if (name != string.Empty) unlocked.Add(name);
	}
}
