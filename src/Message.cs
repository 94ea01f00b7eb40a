using System;
using UnityEngine;

[Serializable]
public class Message {

	public string channel;

	// Queued, not delivered, here: the derived constructor has yet to set its fields.
	public Message(string channel) {
		this.channel = channel;
		Messenger.instance.Send(this);
	}
}
