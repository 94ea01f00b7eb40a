/*
 * Pulls two bodies toward a rest length between an anchor on each, applying equal and opposite
 * forces every physics step; a negative length, the default, takes the rest length from the
 * distance between the two objects at Start.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Library/Physics/Spring")]
public class Spring : MonoBehaviour
{
	public Vector3 anchor;
	
	public Rigidbody connectedBody;
	public Vector3 connectedAnchor;
	
	public float length;
	public float strength;
	
	public float dampening;
	
	public bool drawDebug;
	
	Transform transformC;
	Transform connectedTransformC;
	Rigidbody rigidbodyC;
	
	public Spring()
	{
		anchor = Vector3.zero;
		connectedAnchor = Vector3.zero;
		
		length = -1;
		strength = 5;
		dampening = 1;
		
		drawDebug = false;
	}
	
	public void Start()
	{
		if (length<0)
			length = Vector3.Distance(connectedBody.transform.position, transform.position);
		
		transformC = transform;
		connectedTransformC = connectedBody.transform;
		rigidbodyC = rigidbody;
	}
	
	public void FixedUpdate()
	{
		Vector3 worldAnchor = transformC.TransformPoint(anchor);
		Vector3 connectedWorldAnchor = connectedTransformC.TransformPoint(connectedAnchor);
		
		Vector3 direction = connectedWorldAnchor - worldAnchor;
		Vector3 directionNormalized = direction.normalized;
		
		// Positive when stretched, pulling the bodies together; negative when compressed, pushing
		// them apart.
		float pull = ( direction.magnitude - length ) * strength;
		
		// Relative speed along the spring axis, positive when the bodies separate, later capped at
		// pull. Example: anchors 3 apart, length 2 and strength 5 give pull 5; separating at 2
		// with dampening 1 adds damp 2, a total of 7 toward the other body, while separating at 8
		// would cap damp at 5.
		float damp = Vector3.Dot(directionNormalized, connectedBody.velocity - rigidbodyC.velocity);
		
		damp *= dampening;
		if (damp > pull)
			damp = pull;
		
		rigidbodyC.AddForceAtPosition(directionNormalized * pull + directionNormalized * damp, worldAnchor);
		connectedBody.AddForceAtPosition(directionNormalized * (pull*-1) + directionNormalized * (damp*-1), connectedWorldAnchor);
		
		if (drawDebug)
		{
			Debug.DrawRay( connectedBody.transform.TransformPoint(connectedAnchor), directionNormalized * (pull*-1) * 0.2f, Color.green);
			Debug.DrawRay( connectedBody.transform.TransformPoint(connectedAnchor), directionNormalized * (damp*-1) * 0.2f, Color.blue);
			
			Debug.DrawRay( transform.TransformPoint(anchor), directionNormalized * pull * 0.2f, Color.green);
			Debug.DrawRay( transform.TransformPoint(anchor), directionNormalized * damp * 0.2f, Color.blue);
			
			Debug.DrawLine(transform.TransformPoint(anchor), connectedBody.transform.TransformPoint(connectedAnchor));
		}
	}
}
