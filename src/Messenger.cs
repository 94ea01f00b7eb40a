/*
 * Delivers messages by channel. Each new Message queues itself here; the next Update hands it to
 * every live listener on its channel as "_" + its type name less "Message", so a message's fields,
 * set by the derived constructor after the base one, are in place when it arrives.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Global/Messenger")]
[System.Serializable]
public class Messenger : MonoBehaviour {
	public Hashtable listeners = new Hashtable();
	private ArrayList queue = new ArrayList();
	
	public static Messenger instance;
	public static Messenger use;
	
	public void Awake() {
		if (instance) Destroy (this.gameObject); // Duplicate
		else {
			instance = this;
			use = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void Listen(string channel, Component listener) {
		if (listeners[channel] == null) listeners[channel] = new ArrayList();
		((ArrayList)listeners[channel]).Add(listener);
	}
	
	public void Send(Message message) {
		queue.Add(message);
	}
	
	public void Update() {
		ArrayList messages = queue;
		queue = new ArrayList();
		foreach (Message message in messages) {
			ArrayList channel = (ArrayList)listeners[message.channel];
			if (channel == null) continue;
			string handler = "_" + message.GetType().Name.Substring("Message".Length);
			foreach (Component listener in channel.ToArray())
				if (listener) listener.gameObject.SendMessage(handler, message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
