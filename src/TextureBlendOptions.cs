/*
 * Serializable texture blend settings defaulting to a white tint and the Normal blend mode, with
 * no texture assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureBlendOptions {
	public Color         textureTint;
	public Texture2D     texture;
	public BlendModes    blendMode;
	 
	public TextureBlendOptions() {
		textureTint = Color.white;
		blendMode   = BlendModes.Normal;
	}
}
