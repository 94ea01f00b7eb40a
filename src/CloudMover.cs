/*
 * Moves this object along world x by moveSpeed every frame, with no time scaling, and snaps its
 * local x back to 0 once it passes resetDistance. Every Transform from GetComponentsInChildren,
 * this one included, then gets its own random x nudge.
 */
using UnityEngine;
using System;

[Serializable]
public class CloudMover : MonoBehaviour {
	public float moveSpeed;
	public float moveRand;
	public float moveRandMax;
	public float resetDistance = 300;
	
	public void Start () {
		SetRandomMovement();	
	}
	
	public void SetRandomMovement () {
		moveRand = UnityEngine.Random.Range(0f,moveRandMax);
	}
	
	public void Update () {
	if (transform.localPosition.x > resetDistance) {
			Vector3 localPos = transform.localPosition;
			localPos.x = 0;
			transform.localPosition = localPos;
		}
     	Vector3 pos = transform.position;
     	pos.x += moveSpeed;
     	transform.position = pos;
		
		foreach (Transform child in GetComponentsInChildren(typeof(Transform))) {
			// Rolls moveRand again for each child, so each one drifts by a different amount in the
			// range 0 to moveRandMax.
			SetRandomMovement();
			Vector3 childPos = child.position;
			childPos.x +=  moveRand;
			child.position = childPos;
		}
	}
}
