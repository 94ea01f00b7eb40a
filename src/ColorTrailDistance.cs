/*
 * Moves this child away from its parent in step with the parent rigidbody's speed. Start picks a
 * random offset once, and each Update lerps the local position from zero toward it by the speed as
 * a fraction of max.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ColorTrailDistance : MonoBehaviour {
	public float max = 12;
	public float zOffset = -5;
	public float hi;
	public float low;
	public float duration;

	private float d;
	private float mag;
	private Vector3 offset = Vector3.zero;
	
	public void Start () {
		// Each axis is drawn separately from the range low to hi.
		offset += new Vector3(UnityEngine.Random.Range(low,hi),UnityEngine.Random.Range(low,hi),UnityEngine.Random.Range(low,hi));
		transform.localPosition = Vector3.zero;	
	}
	
	public void Update () {
		mag = transform.parent.rigidbody.velocity.magnitude;
		d = Helpers.PercentInRange(mag, 0, max);
		
		// Vector3.Lerp clamps d to 0..1, so speeds above max keep the full offset.
		transform.localPosition = Vector3.Lerp(Vector3.zero, offset, d);
	}
	
	/// <summary>
	/// Eases from zero to the offset over about duration seconds, one step per frame, so duration
	/// must not be zero.
	/// </summary>
	public IEnumerator SmoothlyChange () {
		for (float i = 0; i < 1; i += Time.deltaTime/duration) {
			transform.localPosition = Vector3.Lerp(Vector3.zero, offset, i);	
			yield return null;
		}
	}
}
