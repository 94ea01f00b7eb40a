/*
 * Loads a named level after a key press: input is ignored for the first 0.3 seconds, then a press
 * waits 0.3 seconds, shows the flash renderer, waits delay seconds and loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SimpleLevelSwitch : MonoBehaviour
{

	public string switchToLevel;
	public Transform flash;
	public float delay = 1;
	
	private bool on = false;
	
	public void Start ()
	{
		on = false;
		StartCoroutine(OnDelay());
	}
	
	public void Update ()
	{
		if (Input.anyKeyDown && on) StartCoroutine(SwitchLevel());
	}
	
	public IEnumerator SwitchLevel ()
	{
		// Cleared first so further key presses cannot start a second switch.
		on = false;
		yield return new WaitForSeconds(0.3f);
		flash.renderer.enabled = true;
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(switchToLevel);
	}
	
	public IEnumerator OnDelay ()
	{
		yield return new WaitForSeconds(0.3f);
		on = true;
	}
	
	public void Main () {}

}
