/*
 * Update records button edges and held directions unless the game is paused, and FixedUpdate turns
 * them into EntityMotor calls. A jump press is buffered, so it fires on a fixed step within
 * jumpFudge seconds of the press while grounded or on a slope.
 */
using UnityEngine;

[RequireComponent(typeof(EntityMotor))]
public class InputController : MonoBehaviour 
{

	private bool jumpPress;
	private bool jumpRelease;
	
	public bool movingLeft;
	public bool movingRight;
	
	public int direction;
	
	public float jumpTime;
	public float jumpFudge = 0.2f;
	
	public bool canRecieveInput = true;
	
	private void Update()
	{
		if(!GameManager.Instance.paused)
		{
			if(Input.GetButtonDown("Jump"))
			{
				jumpPress = true;
				jumpTime = Time.time;
			}
			if(Input.GetButtonUp("Jump"))
			{
				jumpRelease = true;
			}
			
			movingLeft = Input.GetButton("Left");
			movingRight = Input.GetButton("Right");
			 
			 
		}
		
		
	}
	
	private void FixedUpdate()
	{
		if(canRecieveInput)
		{
			// direction is only recorded here; Move reads the Horizontal axis directly.
			if(movingRight && !movingLeft)
				direction = 1;
			else if(movingLeft && !movingRight)
				direction = -1;
			else
				direction = 0;
			
			EntityMotor entity = GetComponent<EntityMotor>();
			
			//give us a reference for our current movement state
			entity.Move(Input.GetAxis("Horizontal"));
			
			
			
			
			//do some jump fudgery
			if(jumpPress)
			{
				if(entity.grounded || entity.onSlope)
				{
					// A press at 1.00 s and landing at 1.15 s still jumps; landing at 1.25 s does
					// not, and no jump fires until a new press resets jumpTime.
					if(Time.time - jumpTime < jumpFudge)
					{
						entity.Jump();
						jumpPress = false;
					}
				}	
			}
			
			//long jump codeblock
			if(Input.GetButton("Jump") && !entity.grounded && !entity.holdingJumpDisable)
			{
				// Called every fixed step while held in the air, so the motor keeps adding hang
				// force.
				entity.Jump();
				
			}
			
	
			if(jumpRelease)
			{
				entity.StopJump();
				jumpRelease = false;
			}
		}
		
	}
}
