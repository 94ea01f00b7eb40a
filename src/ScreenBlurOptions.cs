/*
 * Serializable blur settings defaulting to amount 1, three iterations and spread 0.6.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenBlurOptions {
	public float    amount;
	public int      iterations;
	public float    spread;
	
	public ScreenBlurOptions() {
		amount      = 1.0f;
		iterations  = 3;
		spread      = 0.6f;
	}
}
