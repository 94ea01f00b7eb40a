/*
 * Holds a color as hue in degrees, saturation, value and alpha, and converts it from and to
 * Unity's Color. Lerp interpolates each HSV component linearly; the Color overload converts both
 * ends to HSV, interpolates, and converts back.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ColorHSV
{
	public float h, s, v, a;

	public ColorHSV(float h, float s, float v) { this.h = h; this.s = s; this.v = v; a = 1f; }
	public ColorHSV(float h, float s, float v, float a) { this.h = h; this.s = s; this.v = v; this.a = a; }

	public ColorHSV(Color color)
	{
		float min, max;

		min = Mathf.Min(Mathf.Min(color.r, color.g), color.b);
		max = Mathf.Max(Mathf.Max(color.r, color.g), color.b);
		
		float delta = max - min;
		
		a = color.a;
		v = max;
		
		if (!Mathf.Approximately(max, 0)) 
		{
			s = delta / max;
		} 
		else 
		{
			// Black (max near 0) gets saturation 0 and hue -1, and so does gray below; ToColor
			// returns gray (v, v, v) whenever s is 0, so that hue is never read.
			s = 0;
			h = -1;
			return;
		}
		
		if (Mathf.Approximately(min, max)) 
		{
			v = max;
			s = 0;
			h = -1;
		} 
		else 
		{
			// The hue sector is picked by the dominant channel; e.g. (1, 0.5, 0) has delta 1, so h
			// = 0.5, which times 60 is 30 degrees.
			if( color.r == max ) h =     (  color.g - color.b ) / delta;		// between yellow & magenta
			else if( color.g == max ) h = 2 + ( color.b - color.r ) / delta;	// between cyan & yellow
			else h =                 4 + ( color.r - color.g ) / delta;	// between magenta & cyan
			
			h *= 60;				// degrees
			if( h < 0 ) h += 360;
		}

	}

	public Color ToColor() 
	{	
		if (s == 0.0f) return new Color(v, v, v, a);
		else
		{
			// Splits hue into a 60-degree sector i and a fraction f; e.g. h 30 gives i 0 and f
			// 0.5, so with s 1 and v 1 the result is (1, 0.5, 0).
			float h2 = h / 60;
			int i;
			i = (int) Mathf.Floor(h2);
			float f = h2 - i;
			float p = v * (1 - s);
			float q = v * (1 - s * f);
			float t = v * (1 - s * (1 - f));
			Color rgb = new Color(1.0f, 1.0f, 1.0f, a);
			
			switch (i) {
			case 0:
				rgb.r = v;
				rgb.g = t;
				rgb.b = p;
				break;
			case 1:
				rgb.r = q;
				rgb.g = v;
				rgb.b = p;
				break;
			case 2:
				rgb.r = p;
				rgb.g = v;
				rgb.b = t;
				break;
			case 3:
				rgb.r = p;
				rgb.g = q;
				rgb.b = v;
				break;
			case 4:
				rgb.r = t;
				rgb.g = p;
				rgb.b = v;
				break;
			default:
				rgb.r = v;
				rgb.g = p;
				rgb.b = q;
				break;
			}

			return rgb;
		}

	}

	public override string ToString() {
		return string.Format("h: {0:0.00}, s: {1:0.00}, v: {2:0.00}, a: {3:0.00}", h, s, v, a);
	}

	public static ColorHSV Lerp(ColorHSV color1, ColorHSV color2, float t) {
		return new ColorHSV(
			Mathf.Lerp(color1.h, color2.h, t), 
			Mathf.Lerp(color1.s, color2.s, t), 
			Mathf.Lerp(color1.v, color2.v, t), 
			Mathf.Lerp(color1.a, color2.a, t)
		);
	}

	public static Color Lerp(Color color1, Color color2, float t) {
		return ColorHSV.Lerp(new ColorHSV(color1), new ColorHSV(color2), t).ToColor();
	}
}
