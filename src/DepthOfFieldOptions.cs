/*
 * Serializable depth-of-field settings whose constructor sets defaults: focus 5, range 10, near
 * and far iterations 1 and 2, spread 0.6.
 */
using System;
using UnityEngine;

[Serializable]
public class DepthOfFieldOptions {
	public float    focalDistance;
	public float    focalRange;
	public int      iterationsNear;
	public int      iterationsFar;
	public float    spread;
	
	public DepthOfFieldOptions() {
		focalDistance   = 5.0f;
		focalRange		= 10.0f;
		iterationsNear  = 1;
		iterationsFar   = 2;
		spread			= 0.6f;
	}
}
