/*
 * On each Fire1 press, spawns a projectile and a start effect at this object's pose and launches
 * the projectile along its local x axis.
 */
using UnityEngine;
using System;

[Serializable]
public class Shoot2d : MonoBehaviour {
	public Rigidbody projectile;
	public float shotPower;
	public Transform startParticle;
	
	public void Update () {
		if (Input.GetButtonDown("Fire1")) {
        Rigidbody clone = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);
		Instantiate(startParticle,transform.position, transform.rotation);
        // For example, shotPower 2 gives a local velocity of (20,0,0), which TransformDirection
        // rotates into world space.
        Vector3 initialVector = new Vector3 (shotPower*10,0,0);
		clone.velocity = transform.TransformDirection(initialVector);
    }
	}
}
