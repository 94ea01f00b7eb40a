/*
 * For each rigidbody here or below, draws a red sphere at its world center of mass, joined by a
 * line to a small cube at its position.
 */
using UnityEngine;

public class VisualizeCenterOfMass : MonoBehaviour
{
    public void OnDrawGizmos()
    {
		foreach(Rigidbody b in GetComponentsInChildren(typeof(Rigidbody))) {
			
			
			Gizmos.color = Color.red;
			Vector3 centerofmass = b.transform.TransformPoint(b.centerOfMass); 
			Gizmos.DrawSphere(centerofmass, 0.02f);
			Gizmos.DrawLine(b.transform.position, b.transform.TransformPoint(b.centerOfMass));
			Gizmos.DrawCube(b.transform.position, Vector3.one * 0.01f);
        }
    }
}
