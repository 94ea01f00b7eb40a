/*
 * Pushes the rigidbody under the mouse along the main camera's facing at the clicked point, so
 * off-centre clicks also spin it.
 */
using System;
using UnityEngine;

[Serializable]
public class MousePush : MonoBehaviour
{
	public float force = 5000;
	public void Update()
	{	
		//on DOWN press
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.rigidbody)
				{
					//add a shove
					hit.rigidbody.AddForceAtPosition( Camera.main.transform.forward * force, hit.point );
				}
			}
		}
	}
}
