/*
 * Message tagged "evvivan" carrying the profile loaded at login.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageEvvivanLogin : Message {

	public EvvivanProfile profile;

	public MessageEvvivanLogin(EvvivanProfile profile) : base("evvivan") {
		this.profile = profile;
	}	
}
