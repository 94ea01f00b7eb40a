/*
 * Publishes this transform as the static Mouse3D.mouse and moves it each frame along the main
 * camera's ray through the cursor.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Mouse 3D")]
public class Mouse3D : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public static Transform mouse;

	public virtual void Awake()
	{
		mouse = transform;
	}

	public virtual void Update()
	{
		var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		mouse.position = ray.GetPoint(Helpers.DistanceRayPlane(ray, Vector3.forward, 0));
	}
}
