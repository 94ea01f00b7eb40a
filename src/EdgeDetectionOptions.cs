/*
 * Serializable edge-detection settings defaulting to a black edge colour and a depth multiplier of
 * 20. Depth thresholds run from 0.005 to 0.01 and normals thresholds from 0 to 0.8.
 */
using System;
using UnityEngine;

[Serializable]
public class EdgeDetectionOptions {
	public Color color;
 
	public float depthMultiplier;
	public float minDepthThreshold;
	public float maxDepthThreshold;
	 
	public float minNormalsThreshold;
	public float maxNormalsThreshold;
	 
	public EdgeDetectionOptions() {
		color				= Color.black;
		 
		depthMultiplier		= 20.0f;
		minDepthThreshold	= 0.005f;
		maxDepthThreshold	= 0.01f;
		 
		minNormalsThreshold	= 0.0f;
		maxNormalsThreshold = 0.8f;
	}
}
