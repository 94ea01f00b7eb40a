using System;
using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow")]
[Serializable] 
public class SmoothFollow
{
	public SmoothFollow ()
	{
	}
}
