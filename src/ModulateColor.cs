/*
 * Keeps a single instance that fades myColor from one entry of colors to the next without end.
 * Start loops PickColors and then the SmoothlyChange coroutine, which lerps over
 * colorChangeDuration seconds. Any later copy destroys its GameObject in Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ModulateColor : MonoBehaviour {
	public Color[] colors;
	public float colorChangeDuration = 1;
	public Color myColor;
	public bool randomize;
	private int lastColor;
	/// <summary>
	/// Static, so the fade endpoints are held by the class rather than by each object.
	/// </summary>
	private static Color colorFrom = Color.white;
	private static Color colorTo = Color.white;
	public static ModulateColor instance;
	
	public void Awake () {
		if (instance) { 
			Destroy(gameObject);
		} else {  
			instance = this;
			lastColor = 0;
		} 
	}
	
	public IEnumerator Start () {
		// Seeds colorTo with the inspector colour so the first fade starts from myColor.
		colorTo = myColor;
		while(true) {
			PickColors();
			yield return StartCoroutine(SmoothlyChange());
		}
	}
	
	public IEnumerator SmoothlyChange () {		
		for (float i = 0; i < 1; i += Time.deltaTime/colorChangeDuration) {
			myColor = Color.Lerp(colorFrom, colorTo, i);	
			yield return null;
		}
	}
	
	public void PickColors () {
		colorFrom = colorTo;
		if (randomize) {
			// The int overload of Random.Range excludes the upper bound, so any index is valid,
			// but colors must not be empty.
			colorTo = colors[UnityEngine.Random.Range(0,colors.Length)];
		} else {
			// In order mode the index wraps around: with three colours it goes 1, 2, 0, 1 and so
			// on, starting from 0.
			if (lastColor < colors.Length-1) {
				lastColor += 1;	
				colorTo = colors[lastColor];
			} else {
				lastColor = 0;
				colorTo = colors[0];
			}
		}
	}
}
