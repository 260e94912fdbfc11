using UnityEngine;

/// <summary>
/// This component animates the children of an entity in accordance with its state
/// </summary>


[RequireComponent(typeof(EntityMotor))]
public class EntityAnimator : MonoBehaviour {


	public bool unground = false;
	public bool pushing = false;
	
	
	//uground variables
	private UTimer ungroundTimer;
	private UTimer groundTimer;
	
	
	public bool externalOverride = false;
	
	
	//optional settings
	public bool	canTurn = true;
	public float  turnVel = 0.01f;
	
	public bool	canJump = true;
	
	//default animation names - overridable by subclasses
	
	public string moveAnim = "run";
	public string idleAnim = "idle";
	public string dashAnim = "dash";
	public string jumpAnim = "jump";
	public string fallAnim = "fall";
	public string pushAnim = "push";
	
	//ranges
	public float moveRange = 0.1f;
	public float ungroundFudge = 0.1f;
	public float ungroundTreshold = 1.0f;
	
	
	private void Awake()
	{
		// The fudge window is set once here; after that, a new ungroundFudge value applies at the
		// next OnGrounded.
		ungroundTimer = new UTimer(ungroundFudge);
	}
	
	
	//receive jump event - move to the jump state
	private void OnJump()
	{
		HandleJump();
	}
	
	//receive star jump event - move to the jump state
	private void OnStarJump()
	{
		HandleJump();
	}
	
	
	//handle long jumps
	private void HandleJump()
	{
		
		// Jumps skip the unground delay, so the jump or fall animation starts on the next airborne
		// frame.
		unground = true;
	}
	
	//receive grounded event - leave the jump state
	private void OnGrounded()
	{
		unground = false;
		// Restart the fudge window on every landing so the next brief loss of ground is absorbed
		// again.
		ungroundTimer.ResetWithDuration(ungroundFudge);
	}
	
	private void Update()
	{
		EntityMotor entity = GetComponent<EntityMotor>();
	
		
		
		//do turning
		if(canTurn)
		{
			
			
			// Speeds within plus or minus turnVel leave facing unchanged, so standing still keeps
			// the last direction.
			if(rigidbody.velocity.x > turnVel)
			{
				if(transform.rotation.eulerAngles.y > 0)
				{
					Vector3 temp = transform.rotation.eulerAngles;
					temp.y = 0;
					transform.rotation = Quaternion.Euler(temp);
				}
			}
			if(rigidbody.velocity.x < -turnVel)
			{
				if(transform.rotation.eulerAngles.y < 180)
				{
					Vector3 temp = transform.rotation.eulerAngles;
					temp.y = 180;
					transform.rotation = Quaternion.Euler(temp);
				}
			}
		}
		
					
		
		
		//animate us
		if(entity.grounded)
		{
	
			// Horizontal speed wins over pushing: pushAnim plays only when nearly stopped on the
			// ground.
			if(rigidbody.velocity.x > moveRange || rigidbody.velocity.x < -moveRange)
			{
				PlayAnimationInChildren(moveAnim);
			}
			else if(pushing)
			{
				PlayAnimationInChildren(pushAnim);
			}
			else
			{
				PlayAnimationInChildren(idleAnim);
			}
		}
		else
		{
			//smooth out rapid changes from grounded to ungrounded
			if(!unground)
			{
				// While airborne for less than ungroundFudge, no animation is requested and the
				// grounded one keeps playing.
				ungroundTimer.Update(Time.deltaTime);
				
				if(ungroundTimer.complete)
				{
					unground = true;
				}
			
			}
			else
			{
				//get jumping into spot
							
				if(rigidbody.velocity.y > 0 && canJump)
					PlayAnimationInChildren(jumpAnim);
				else
					PlayAnimationInChildren(fallAnim);
					
			}	
			
		}
		
	}
	
	

	public void PlayAnimationInChildren(string name)
	{
		// While externalOverride is set, every request from this script is dropped and the
		// Animator is left as is.
		if(!externalOverride)
		{
			GetComponent<Animator>().Play(name);
		}
	}
}
