/*
 * Destroys the whole GameObject time seconds after Start runs.
 */
using UnityEngine;


[System.Serializable]
public class SelfDestructTimer : MonoBehaviour
{
	public float time = 1;
	public void Start()
	{
		Destroy(gameObject, time);
	}
}
