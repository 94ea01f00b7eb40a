/*
 * In LateUpdate, after the target has moved, eases the camera toward the followed transform: on x
 * always, and on y only while the target is above ceiling. Each axis covers Time.deltaTime*soften
 * of the remaining gap, so soften 5 at 0.02 seconds moves 10 percent.
 */
using UnityEngine;
using System;

[Serializable]
public class PlatformerCamera2d : MonoBehaviour {
	public Transform follow;
	public float ceiling;
	public float soften;	
	
	private Vector3 vel = Vector3.zero;
	
	private float currentX;
	private float desiredX;
	
	private float currentY;
	private float desiredY;	
	
	public void LateUpdate () {
		currentX = transform.position.x;
		desiredX = follow.position.x;
		
		var lerpX = Mathf.Lerp(currentX, desiredX, Time.deltaTime*soften);	
		Vector3 posX = transform.position;
		posX.x = lerpX;
		transform.position = posX;
		
		if (follow.position.y > ceiling) {
			currentY = transform.position.y;
			desiredY = follow.position.y;	
			
			var lerpY = Mathf.Lerp(currentY, desiredY, Time.deltaTime*soften);
			Vector3 posY = transform.position;
			posY.y = lerpY;
			transform.position = posY;
		}
	}
}
