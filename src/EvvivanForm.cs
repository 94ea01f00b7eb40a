/*
 * Builds a form, posts it with an action field to the url of Evvivan.instance, and reads the reply
 * as newline-separated lines whose first is OK or NOTOK.
 */
using System;
using UnityEngine;

[Serializable]
public class EvvivanForm {

	private WWWForm form = new WWWForm();
	private WWW www;

	public void AddField(string name, string value) {
		form.AddField(name, value);
	}

	// Posts the fields and action=<action> to the portal.
	public WWW Submit(string action) {
		form.AddField("action", action);
		www = new WWW(Evvivan.instance.url, form);
		return www;
	}

	/// <summary>
	/// Needs Submit to have run first, since www is only set there.
	/// </summary>
	public string[] GetLines() {
		return www.text.Split('\n');
	}

	public bool OK() {
		return GetLines()[0] == "OK";
	}

	public bool NotOK() {
		return GetLines()[0] == "NOTOK";
	}
}
