/*
 * Drives a rigidbody platformer character. Update reads keys into flags and aims the pointer, and
 * the collision callbacks track grounded state and pick ground or air acceleration. FixedUpdate
 * then applies the move force, ground pushes and drag, air speed caps, and one of two jump styles
 * chosen by jumpPressure.
 */
using UnityEngine;
using System;

[Serializable]
public class Physics2dPlatformer : MonoBehaviour {
	public Transform pointer;
	/// <summary>
	/// pointerDirX is -1 or 0, and times 180 it gives a pointer yaw of -180 or 0.
	/// </summary>
	private int pointerDirX;
	private int pointerDirY;
	public bool jumpPressure; 
	
	public float moveX;
	public float moveXAir;
	/// <summary>
	/// Horizontal force scale, set to moveX on contact and to moveXAir when leaving contact or
	/// jumping.
	/// </summary>
	private float moveXMaster;
	
	public float pushX;
	
	public float jumpPower; 
	public float pressureJumpMin;
	public float pressureJumpPower;
	public float jumpHeight;
	public float dragX;
	
	public float gravity;
	public float maxVelX;
	
	private bool grounded;
	private bool jumpComplete;
	private bool pushLeft;
	private bool pushRight;
		
	public void Start () {
	
	}
	
	/// <summary>
	/// Any collision at all sets grounded, whichever side was hit.
	/// </summary>
	public void OnCollisionEnter () {
		grounded = true;
		jumpComplete = false;
		moveXMaster = moveX;
	}
	
	/// <summary>
	/// Clearing jumpComplete on every step of contact lets a held pressure jump start again from
	/// the ground.
	/// </summary>
	public void OnCollisionStay () {
		jumpComplete = false;
	}
	
	public void OnCollisionExit () {
		grounded = false;
		moveXMaster = moveXAir;
	}
	
	public void Update () {
		// Keys 1 and 2 switch pressure jumping on and off.
		if (Input.GetKeyDown("1")) {
			jumpPressure = true;
		}
			
		if (Input.GetKeyDown("2")) {
			jumpPressure = false;
		}
		
		// Releasing Jump ends a pressure jump so it can't be resumed in mid-air.
		if (Input.GetButtonUp("Jump")) {
			jumpComplete = true;
		}	
		
		if (Input.GetKeyDown("a") || Input.GetKeyDown("left")) {
			pointerDirX = -1;
		}
		
		if (Input.GetKeyDown("d") || Input.GetKeyDown("right")) {
			pointerDirX = 0;
		}
		
		if (Input.GetKeyDown("w") || Input.GetKeyDown("up")) {
			pointerDirY = -1;
		}
		
		if (Input.GetKeyDown("s") || Input.GetKeyDown("down")) {
			pointerDirY = 0;
		}
		
		// Only the letter keys queue a one-step push, while the arrow keys only turn the pointer.
		if (Input.GetKeyDown("a")) pushLeft = true;
		if (Input.GetKeyDown("d")) pushRight = true;
		
		pointer.localEulerAngles = new Vector3 (0,pointerDirX * 180,0);
		pointer.position = transform.position;
	}
	
	public void FixedUpdate () {
		// From keys, GetAxisRaw gives -1, 0 or 1, so the force is plus or minus moveXMaster.
		rigidbody.AddForce(Input.GetAxisRaw("Horizontal") * moveXMaster, 0, 0);
		
		Vector3 vel;
		if (grounded){
			if (pushLeft) {
				vel = rigidbody.velocity;
				vel.x = rigidbody.velocity.x + (pushX*-1);	
				rigidbody.velocity = vel;
			}	
			if (pushRight) {
				vel = rigidbody.velocity;
				vel.x = rigidbody.velocity.x + (pushX);		
				rigidbody.velocity = vel;
			}	
		}
		// Pushes are used up every physics step whether or not they were applied, so a push
		// pressed in the air is dropped.
		pushLeft = pushRight = false;
		if (grounded) {
			vel = rigidbody.velocity;
			// Ground drag scales x speed each step: with dragX 0.9, a speed of 10 becomes 9.
			vel.x = rigidbody.velocity.x * dragX;		
			rigidbody.velocity = vel;
		}        
		// The horizontal speed cap applies only in the air.
		if (rigidbody.velocity.x > maxVelX && !grounded) {
			vel = rigidbody.velocity;
			vel.x = maxVelX;	
			rigidbody.velocity = vel;
		}	
		if (rigidbody.velocity.x < maxVelX*-1 && !grounded) {
			vel = rigidbody.velocity;
			vel.x = maxVelX*-1;	
			rigidbody.velocity = vel;
		}
		
		// Normal jump: holding Jump while grounded sets y speed to jumpPower and clears grounded
		// at once, so it can't fire again on the next step.
		if (!jumpPressure) {
			if (Input.GetButton("Jump") && grounded) {
				vel = rigidbody.velocity;
				vel.y = jumpPower;
				rigidbody.velocity = vel;
				grounded = false;
				moveXMaster = moveXAir;
			}
		} else {
			// Pressure jump: while Jump is held and y speed is below jumpHeight, speed is raised
			// to at least pressureJumpMin and then increased by pressureJumpPower each step.
			// Ignoring gravity, with min 5, power 1 and height 8, the steps give 6, 7, 8 and then
			// the jump ends.
			if (Input.GetButton("Jump")) {
				if (rigidbody.velocity.y < jumpHeight && !jumpComplete) {
					if (rigidbody.velocity.y < pressureJumpMin) {
						vel = rigidbody.velocity;
						vel.y = pressureJumpMin;
						rigidbody.velocity = vel;
					}
					vel = rigidbody.velocity;
					vel.y = rigidbody.velocity.y + pressureJumpPower;
					rigidbody.velocity = vel;
				} else {
					jumpComplete = true;	
				}
				moveXMaster = moveXAir;
			}
		}
	}
	
	public void OnGUI () {	
		// On-screen debug readout of the pointer state.
		GUI.Label(new Rect(25,25,200,30),"Pointer Rotation = " + pointer.localEulerAngles);
		GUI.Label(new Rect(25,40,200,30),"PointerDir = " + pointerDirY);
	}
}
