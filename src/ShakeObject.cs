/*
 * Shakes an object about the position it had at Start, scaling the offset by the remaining share
 * of duration, and removes only this component once the time is spent.
 */
using UnityEngine;


[System.Serializable]
[AddComponentMenu("Noise/Object Shake")]
public class ShakeObject : MonoBehaviour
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
		position = transformC.position;
		initialDuration = duration;
	}
	
	public void LateUpdate() 
	{
		// Resetting first keeps offsets from piling up across frames and overrides any other
		// movement during the shake.
		transformC.position = position;
		
		Vector3 direction = new Vector3(Random.value, Random.value, Random.value);
		
		direction -= new Vector3(0.5f, 0.5f, 0.5f);
		direction *= strength * Mathfx.Sinerp(0, 1, duration / initialDuration );
		transformC.position += direction;
		
		duration -= Time.deltaTime;
		if (duration < 0)
		{
			transformC.position = position;
			Destroy (this);
		}
	}
} // Class: ShakeObject
