/*
 * Spins its object about its own z axis at 30 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public Rotate()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(0, 0, 30 * Time.deltaTime);
	}

	public virtual void Main()
	{
	}
}
