/*
 * A "quality" channel message with the old and new settings, delivered to _QualityUpdated once the
 * constructor has set both.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageQualityUpdated : Message {

	public QualitySetting oldSetting;
	public QualitySetting newSetting;

	public MessageQualityUpdated(QualitySetting oldSetting, QualitySetting newSetting) : base("quality") {
		this.oldSetting = oldSetting;
		this.newSetting = newSetting;
	}
}
