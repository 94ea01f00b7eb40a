/*
 * Offsets a camera just before each render and restores it right after, scaling the offset by the
 * remaining share of duration, then removes only this component once the time runs out.
 */
using UnityEngine;


[System.Serializable]
[AddComponentMenu("Noise/Camera Shake")]
[RequireComponent (typeof(Camera))]
public class ShakeCamera : MonoBehaviour
{
	public float duration = 1;
	public float strength = 2;
	public float speed = 3;
	
	float initialDuration;
	Vector3 position;
	Transform transformC;
	
	// Use this for initialization
	public void Start () 
	{
		transformC = transform;
		initialDuration = duration;
	}
	
	/// <summary>
	/// Saving the position here and restoring it in OnPostRender keeps the offset out of the
	/// transform that other scripts read.
	/// </summary>
	public void OnPreRender ( )
	{
		position = transformC.position;
		
		if (Time.timeScale <= 0)
			return;
		
		Vector3 direction = new Vector3(Random.value, Random.value, Random.value);
		
		direction -= new Vector3(0.5f, 0.5f, 0.5f);
		direction *= strength * Mathfx.Sinerp(0, 1, duration / initialDuration );
		transformC.position += direction;
		
		duration -= Time.deltaTime;
		if (duration < 0)
			Destroy (this);
	}
	
	public void OnPostRender ( )
	{
		transformC.position = position;
	}
} // Class: ShakeCamera
