/*
 * Moves a Rigidbody character and tracks whether it stands on ground. The control calls Move,
 * Jump, StarJump, StopJump and Stop change the x or y velocity or add forces. FixedUpdate then
 * adds extra fall force, clamps the velocity, steps the hold and slope timers and runs any
 * deferred clear of the ground list. Collision callbacks keep a list of Terrain-layer objects
 * touched from below, and grounded reads that list. Start must run before any collision callback
 * or control call, because it creates the list and the timers they use.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Movement controller
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class EntityMotor : MonoBehaviour {
	
	
	public bool holding = false;
	/// <summary>
	/// Set on every fixed step of a StarJump hold and cleared on the first fixed step that finds
	/// the body grounded; InputController skips its held-jump calls while this is set.
	/// </summary>
	public bool holdingJumpDisable = false;
	private UTimer holdTimer;
	
	#region  public properties
	
	public bool enableJump = true;
	
	//current state
	public Vector2 		direction;
	
	//used to see if we are on ground
	public List<GameObject> grounds;
	/// <summary>
	/// Lets ClearGrounds defer the clear until the end of the next FixedUpdate, after that step's
	/// hold logic has read grounded.
	/// </summary>
	private bool clearFlag;
	
	
	/// <summary>
	/// Set by touching a "Slope"-tagged object and cleared exitSlopeTime seconds after leaving it;
	/// while set, Move ignores input and Jump treats the body as grounded.
	/// </summary>
	public bool onSlope;
	private UTimer slopeTimer;
	private bool exitSlope;
	
	//physics
	public float 	walkSpeed 			= 10;
	public float 	jumpStartImpulse 	= 12;
	public float 	jumpHangImpulse 	= 20;
	/// <summary>
	/// StopJump multiplies upward speed by this factor, so 10 becomes 2.
	/// </summary>
	public float  	jumpReleaseDamp 	= 0.2f;
	public float 	fallThrustMod 		= 30;
	public bool  	limitSpeed 			= true;
	public float 	maxWalkSpeed	 	= 10;
	public float 	maxJumpSpeed 		= 10;
	public float 	minFallSpeed 		= -40;
	/// <summary>
	/// A contact counts as ground only if the contact points lie on average more than this far
	/// below the transform.
	/// </summary>
	public float 	verticalCT 			= 0.8f;
	
	
	private float exitSlopeTime = 0.75f;
	
	

	#endregion
	
	
	
	
	
	#region set up
	
	private void OnLevelWasLoaded()
	{
		grounds.Clear();
	}
	
	public void ClearGrounds()
	{
		// Only sets a flag, so grounded keeps its old value until the end of the next FixedUpdate.
		clearFlag = true;
	}
	
	//initialize!
	private void Start()
	{
		
		grounds 				= new List<GameObject>();
		
		// Starts facing right and up.
		direction 				= new Vector2(1, 1);
		holdTimer = new UTimer();
		slopeTimer = new UTimer();
	}

	#endregion

	#region Physics Simulation
	
	private void FixedUpdate()
	{
		
		if(holding)
		{
			holdingJumpDisable = true;
			holdTimer.Update(Time.fixedDeltaTime);
			// While holding, Jump is called every step; because holding is true, Jump skips the
			// start impulse and only adds jumpHangImpulse while not falling.
			Jump();
			// && binds tighter than ||, so the hold ends when the timer completes, or when the
			// body is grounded once holdTimer.u is above 0.2.
			if(holdTimer.complete || holdTimer.u > 0.2 && grounded)
			{
				holding = false;
			}
		}
		
		if(holdingJumpDisable && grounded)
		{
			holdingJumpDisable = false;
		}
		
		
		//do continous gravity effect
		if(falling)
		{
			// Falling means moving down and not grounded, so the extra pull never acts while
			// rising or standing.
			rigidbody.AddForce(Vector3.down * fallThrustMod);
		}
		
		
		Vector3 v = rigidbody.velocity;
		
		

		
		
		//clip
		if(limitSpeed)
		{
			// Clamps x to ±maxWalkSpeed, so 14 becomes 10; y is bounded only from below, by
			// minFallSpeed.
			if(v.x > maxWalkSpeed)
						v.x = maxWalkSpeed;
			if(v.x < -maxWalkSpeed)
						v.x = -maxWalkSpeed;
						
			if(v.y < minFallSpeed)
						v.y = minFallSpeed;
		}
		
		
		
		

		//get our current direction
		if(v.y > 0)
			direction.y = 1;
		// At exactly zero vertical speed, direction.y keeps its last value.
		if(v.y < 0)
			direction.y = -1;		
		
	
		//finalize
		rigidbody.velocity = v;


		
		if(clearFlag)
		{
			grounds.Clear();
			clearFlag = false;	
		}
		
		if(exitSlope)
		{
			slopeTimer.Update(Time.fixedDeltaTime);
			if(slopeTimer.complete)
			{
				exitSlope = false;
				onSlope = false;
			}
		}
		
	}
	
	private void AddVelocity(float x, float y, float z)
	{
		Vector3 v = rigidbody.velocity;
		v = v + new Vector3(x, y, z);
		rigidbody.velocity = v;
	}
	
	private void SetVelocity(float x, float y, float z)
	{
		rigidbody.velocity = new Vector3(x, y, z);
	}
	#endregion
	
	
	#region control methods. should be called in one update the same way that an AI would.
	
	//'dir' param should range from -1 to 1
	public void Move(float dir)
	{
		// On a slope the current horizontal velocity and facing are kept.
		if(!onSlope)
		{
			// dir is scaled by walkSpeed, so 0.5 gives 5.
			xVel = dir * walkSpeed;
			if(dir > 0)
				direction.x = 1;
			else if(dir < 0)
				direction.x = -1;
			
		}
		
	}
	
	
	
	
	public void Jump()
	{
		if(enableJump)
		{
			// A grounded start replaces vertical velocity with jumpStartImpulse; in the air each
			// call adds jumpHangImpulse, so a held button raises the jump height.
			if((grounded || onSlope) && !holding)
			{
				yVel = jumpStartImpulse;
			}
			else
			{
				//otherwise add constant velocity
				if(!falling)
					rigidbody.AddForce(0, jumpHangImpulse, 0);
			}
		}
		
		// Sent even when enableJump is false; EntityAnimator uses it to enter its jump state.
		SendMessage("OnJump", SendMessageOptions.DontRequireReceiver); //e.g. animation
	}
	
	public void StarJump(float holdTime, float impulse)
	{
		// Sets upward speed whether or not the body is grounded; FixedUpdate keeps calling Jump
		// for holdTime seconds.
		yVel = impulse;
		holding = true;
		holdTimer.ResetWithDuration(holdTime);
		SendMessage("OnStarJump", SendMessageOptions.DontRequireReceiver); //e.g. animation
	}
	
	public void StarJump(float holdTime)
	{
		StarJump(holdTime, jumpStartImpulse);
	}
	
	public void StopJump()
	{
		// Ignored during a StarJump hold; otherwise upward speed in the air is cut, so 12 becomes
		// 2.4.
		if(!holding)
		{
			if(!grounded && yVel > 0)
				yVel = yVel * jumpReleaseDamp;
		}
	}
	
		
	public void Stop()
	{
		xVel = 0;
	}

	#endregion
	
	#region collision methods
	//grounding detections
	private void OnCollisionStay(Collision info)
	{
		if(LayerMask.LayerToName(info.gameObject.layer) == "Terrain")
		{
			if(CheckIfCollideBottom(info))
			{
				// The Contains check keeps the list free of duplicates, so OnGrounded is sent once
				// per ground object while contact lasts.
				if(!grounds.Contains(info.gameObject))
				{
					grounds.Add(info.gameObject);
					SendMessage("OnGrounded", SendMessageOptions.DontRequireReceiver);
					info.gameObject.SendMessageUpwards("OnGrounded", gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}

		}
		if(info.gameObject.tag == "Slope")
			onSlope = true;
	}

	
	private void OnCollisionExit(Collision info)
	{
		if(LayerMask.LayerToName(info.gameObject.layer) == "Terrain")
		{
			// OnUngrounded is sent for every Terrain contact that ends, including side contacts
			// that were never added.
			grounds.Remove(info.gameObject);
			info.gameObject.SendMessageUpwards("OnUngrounded", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if(info.gameObject.tag == "Slope")
		{
			exitSlope = true;
			slopeTimer.ResetWithDuration(exitSlopeTime);
		}
	}
	
	/// <summary>
	/// Averages (transform y minus contact y) over the contacts; contacts 1.0 and 0.8 below give
	/// 0.9, which is more than 0.8, so this counts as ground unless the body is rising faster than
	/// 0.01. With zero contacts the average is NaN and the result is false.
	/// </summary>
	private bool CheckIfCollideBottom(Collision info)
	{
		float sum = 0;
		for(int i = 0; i < info.contacts.Length; i++)
		{
			sum += transform.position.y - info.contacts[i].point.y;
		}
		float avg = sum / info.contacts.Length;
		
		
		if(avg > verticalCT && yVel <= 0.01)
		{
			return true;
		}
		
		return false;
	}

	#endregion
	
	#region properties
	/// <summary>
	/// Counts the ground objects that still exist and, as a side effect, removes destroyed ones;
	/// they are gathered first because the list cannot be changed inside its own foreach.
	/// </summary>
	public bool grounded
	{
		get 
		{ 
			int numGroundedContacts = 0;
			List<GameObject> nullGrounds = new List<GameObject>();
			foreach(GameObject go in grounds)
			{
				if(go == null)
				{
					nullGrounds.Add(go);
				}
				else
				{
					numGroundedContacts++;
				}
			}
			
			//remove null grounds 
			foreach(GameObject go in nullGrounds)
			{
				grounds.Remove(go);
			}
			
			
			return numGroundedContacts > 0;
		}
	}
	
	public bool falling
	{
		get { return rigidbody.velocity.y < 0 && !grounded; }
	}
	
	/// <summary>
	/// xVel and yVel each write only one velocity component and keep the others.
	/// </summary>
	public float xVel
	{
		get { return rigidbody.velocity.x; }
		set 
		{
			Vector3 v = rigidbody.velocity;
			v.x = value;
			rigidbody.velocity = v;
		}
	}
	
	public float yVel
	{
		get { return rigidbody.velocity.y; }
		set 
		{
			Vector3 v = rigidbody.velocity;
			v.y = value;
			rigidbody.velocity = v;
		}
	}

	#endregion
	
}
