/*
 * A message on the "game" channel, delivered to listeners' _NewLevel method.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageNewLevel : Message {

	public MessageNewLevel() : base("game") {
	}
}
