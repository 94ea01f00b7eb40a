/*
 * A message on the "game" channel, delivered to listeners' _NewGame method.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageNewGame : Message {

	public MessageNewGame() : base("game") {
	}
}
