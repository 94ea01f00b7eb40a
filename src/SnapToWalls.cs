/*
 * Each frame, moves the cube to the point where a ray from the main camera through the mouse first
 * hits a collider within 5000 units.
 */
using System;
using UnityEngine;

[Serializable]
public class SnapToWalls : MonoBehaviour
{
	public Transform cube;
	private LineRenderer lr;

	public SnapToWalls()
	{
	}

	public virtual void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit raycastHit = default(RaycastHit);
		if (Physics.Raycast(ray, out raycastHit, 5000f))
		{
			Debug.DrawLine(ray.origin, raycastHit.point);
			this.cube.position = raycastHit.point;
		}
	}

	public virtual void Main()
	{
	}
}
