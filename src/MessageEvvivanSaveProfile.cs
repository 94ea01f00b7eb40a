/*
 * Message tagged "evvivan" carrying an EvvivanProfile; its type sets it apart from the login
 * message.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageEvvivanSaveProfile : Message {

	public EvvivanProfile profile;

	public MessageEvvivanSaveProfile(EvvivanProfile profile) : base("evvivan") {
		this.profile = profile;
	}	
}
