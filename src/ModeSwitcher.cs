/*
 * Each left shift press switches between a 2D character with its pointer and a first-person
 * character. The 2D character's active state decides which way the switch goes.
 */
using UnityEngine;
using System;

[Serializable]
public class ModeSwitcher : MonoBehaviour {
	public Transform twoDeeGuy;
	public Transform twoDeePointer;
	public Transform firstPersonGuy;
	public Vector3 offset = new Vector3(0,5,0);
		
	public void Update () {
		if (Input.GetKeyDown("left shift")) {
			if (twoDeeGuy.gameObject.active) {
				twoDeeGuy.gameObject.SetActiveRecursively(false);
				twoDeePointer.gameObject.SetActiveRecursively(false);
				// The first-person body appears offset above the 2D one, turned 90 degrees past
				// the pointer's angles.
				firstPersonGuy.position = twoDeeGuy.position+offset;
				firstPersonGuy.localEulerAngles = twoDeePointer.localEulerAngles + new Vector3(0,90,0);
				firstPersonGuy.gameObject.SetActiveRecursively(true);    
			}  else {
				firstPersonGuy.gameObject.SetActiveRecursively(false);
				// On the way back, the 2D body is placed half a unit along x from the first-person
				// position.
				twoDeeGuy.position = firstPersonGuy.position + new Vector3(0.5f,0,0);
				twoDeeGuy.gameObject.SetActiveRecursively(true);
				twoDeePointer.gameObject.SetActiveRecursively(true);
			}
		}
	}
}
