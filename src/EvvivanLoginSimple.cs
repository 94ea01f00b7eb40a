/*
 * Coroutine that fetches a player profile by hash from the server and installs it as
 * Evvivan.instance.profile; isDone flags completion for callers that poll it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Evvivan/Evvivan Login (Simple)")]
[Serializable]
public class EvvivanLoginSimple : MonoBehaviour {

	public bool isDone = false;
	public static EvvivanLoginSimple instance;

	public void Awake() {
		instance = this;
	}

	public IEnumerator GetProfile(string hash) {
		isDone = false;
		EvvivanForm form = Evvivan.GetForm();
		form.AddField("hash", hash);
		WWW www = form.Submit("player_get_profile");

		yield return www;
		
		// A fresh profile replaces the current one even when the request fails, and then it stays
		// offline.
		EvvivanProfile profile = new EvvivanProfile();

		Evvivan.instance.profile = profile;
		
		if (www.error != null) profile.online = false;
		else if (form.OK()) {
			string[] data = form.GetLines();
			profile.hash = data[1];
			profile.name = data[2];
			profile.password = data[3];
			profile.email = data[4];
			profile.online = true;
			EvvivanAchievements.instance.LoadAchievements(data[5]);
			// Key/value pairs start at index 12, after the fixed fields; e.g. 16 lines give (16 -
			// 11) / 2 = 2 pairs, read from indices 12-13 and 14-15.
			int dataCount = (data.Length - 11) / 2;
			if (dataCount > 0) {
				for (int dataIndex = 0; dataIndex < dataCount; dataIndex++) {
					string key = data[dataIndex * 2 + 12];
					string value = data[dataIndex * 2 + 13];
					profile.SetString(key, value);
				}
			}

			new MessageEvvivanLogin(profile);

		}
		else if (form.NotOK()) profile.online = false;

		isDone = true;
	}

}
