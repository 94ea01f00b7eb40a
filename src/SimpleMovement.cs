/*
 * Moves the object each frame along its local x and z from the Horizontal and Vertical input axes,
 * scaled by speed per second.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Library/3D/Simple Movement")]
public class SimpleMovement : MonoBehaviour
{
	public virtual void Main()
	{
	}

	public float speed;

	public virtual void Update()
	{
		transform.Translate(Input.GetAxis("Horizontal") * Time.deltaTime * speed, 0, Input.GetAxis("Vertical") * Time.deltaTime * speed);
	}
}
