using UnityEngine;

public static class Mathfx {
	// A lerp eased by sin(value * PI / 2): fast at the start, slow at the end.
	public static float Sinerp(float start, float end, float value) {
		return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}
}
