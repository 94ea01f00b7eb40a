/*
 * Each frame puts this object on target and turns it to face the main camera. The camera's
 * transform is cached in Awake, so Camera.main must exist by then.
 */
using UnityEngine;
using System;

[Serializable]
public class GodRay : MonoBehaviour {
	public Transform target;
	
	private Transform transformC;
	private Transform cameraC;	
	
	public void Awake() {
		transformC = transform;
		cameraC = Camera.main.transform;		
	}
	
	public void Update () {
		transformC.position = target.position;
		transformC.LookAt(cameraC);
	}
}
