using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public static class Helpers {
	// The value's share of the range, clamped to 0..1.
	public static float PercentInRange(float value, float min, float max) {
		return Mathf.Clamp01((value - min) / (max - min));
	}
	
	public static ArrayList GetSortedHashtableKeys(Hashtable table) {
		ArrayList keys = new ArrayList(table.Keys);
		keys.Sort();
		return keys;
	}
	
	// Distance along the ray to the plane whose points p satisfy Dot(planeNormal, p) + planeDistance = 0.
	public static float DistanceRayPlane(Ray ray, Vector3 planeNormal, float planeDistance) {
		return -(Vector3.Dot(planeNormal, ray.origin) + planeDistance) / Vector3.Dot(planeNormal, ray.direction);
	}
	
	// m:ss.ff
	public static string FormatTime(float seconds) {
		double rounded = System.Math.Round(seconds, 2);
		return string.Format("{0}:{1:00.00}", (int)(rounded / 60), rounded % 60);
	}
	
	public static string GenericToString(float value) {
		return value.ToString(CultureInfo.InvariantCulture);
	}
	
	// Drops nulls and destroyed objects.
	public static void ClearArrayListNulls(ArrayList list) {
		for (int i = list.Count - 1; i >= 0; i--)
			if (list[i] == null || (list[i] is UnityEngine.Object && !(UnityEngine.Object)list[i])) list.RemoveAt(i);
	}
	
	public static bool MaskContainsLayer(LayerMask mask, int layer) {
		return (mask.value & (1 << layer)) != 0;
	}
}
