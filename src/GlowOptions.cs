/*
 * Serializable glow settings defaulting to white, three iterations and spread 0.6, with no test
 * render texture assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class GlowOptions {
	public Color    color;
	public int      iterations;
	public float    spread;
	public RenderTexture testRenderTexture;
	 	
	public GlowOptions() {
		color				= Color.white;
		iterations			= 3;
		spread				= 0.6f;
		testRenderTexture = null;
	}
}
