/*
 * Player account fields plus a game-data table whose values are stored as strings. Typed getters
 * parse with the invariant culture and fall back to the default when the key is absent, and
 * setters write invariant-culture text, so numbers round-trip regardless of the device locale.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

[Serializable]
public class EvvivanProfile {
	public string hash;
	public string name;
	public string email;
	public string password;
	public bool online;
	public bool guest;
	public Hashtable gameData;

	public EvvivanProfile() {
		online = false;
		guest = false;
		gameData = new Hashtable();
	}

	public string GetString(string key, string defaultValue) {
		if (gameData.Contains(key)) return (string)gameData[key];
		else return defaultValue;
	}
	public int GetInt(string key, int defaultValue) {
		// Throws if the stored text is not an integer, e.g. "1.5" written by SetFloat.
		if (gameData.Contains(key)) return int.Parse((string)gameData[key], NumberFormatInfo.InvariantInfo);
		else return defaultValue;
	}
	public float GetFloat(string key, float defaultValue) {
		if (gameData.Contains(key)) return float.Parse((string)gameData[key], NumberFormatInfo.InvariantInfo);
		else return defaultValue;
	}
	public string SetString(string key, string value) {
		gameData[key] = value;
		return value;
	}
	public int SetInt(string key, int value) {
		gameData[key] = value.ToString(NumberFormatInfo.InvariantInfo);
		return value;
	}
	public float SetFloat(string key, float value) {
		gameData[key] = value.ToString(NumberFormatInfo.InvariantInfo);
		return value;	
	}	
	public int AddToInt(string key, int value) {
		// checked makes overflow throw; e.g. a stored "2147483647" plus 1 raises OverflowException
		// instead of wrapping.
		return SetInt(key, checked(GetInt(key, 0) + value));
	}
	public float AddToFloat(string key, float value) {
		return SetFloat(key, GetFloat(key, 0.0f) + value);
	}

	public void DebugPrint() {
		foreach (string k in gameData.Keys) {
			Debug.Log(k + ": " + gameData[k]);
		}
	}
}
