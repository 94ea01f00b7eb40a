/*
 * Draws red spheres, sized by the x scale, at the latest collision contacts; the list is emptied
 * after each gizmo draw, so old contacts are not drawn again.
 */
using UnityEngine;

public class VisualizeCollisionContacts : MonoBehaviour {
	
	private ContactPoint[] points;
	
	public VisualizeCollisionContacts() {
		points = new ContactPoint[0];
	}
	
	public void OnCollisionStay(Collision col) {
		points = col.contacts;
	}
	
	public void OnDrawGizmos() {
		Gizmos.color = Color.red;
		
		for (int index = 0; index < points.Length; index++) {
			Gizmos.DrawSphere(points[index].point, 0.25f * transform.lossyScale.x);
		}
		points = new ContactPoint[0];
	}
	
}
