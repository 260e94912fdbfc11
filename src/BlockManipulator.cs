/*
 * Lets a character push, create or destroy blocks, freezing its own input for a cooldown after
 * each action. Collision callbacks record the touched block. Update checks that the block is level
 * and lies in the input direction, waits pushTime, then calls Move on it; it also handles the Z
 * key for creating or destroying. Each action starts cooldownTimer and calls FreezeInput, and
 * Update calls UnFreezeInput when that timer completes.
 */
using UnityEngine;

public class BlockManipulator : MonoBehaviour {

	public string pushAnimation = "King_push";
	public string createAnimation = "King_create";
	public string destroyAnimation = "King_destroy";
	public string pushStartAnimation = "King_pushStart";

	public bool canMove = true;
	public float moveCooldownTime;
	UTimer timer;
	public float pushTime = 0.2f;
	public float pushYThreshold = 1.5f;

	public bool canCreate;
	public float createCooldownTime;
	public GameObject createdBlockType;

	public bool canDestroy;
	public float destroyCooldownTime;

	UTimer bounceTimer;
	public float debounceTime = 0.2f;

	UTimer cooldownTimer;
	
	void Awake()
	{
		timer = new UTimer(1.0f);
		bounceTimer = new UTimer(0.2f);
		cooldownTimer = new UTimer(1.0f);
	}

	public bool colliding = false;
	public bool pushing = false;
	public bool debouncing = false;

	MovableBlock block;
	int dir;
	void OnCollisionEnter(Collision info)
	{
		// Only objects with these tags count; a tagged object without a MovableBlock leaves block
		// null, which Update then treats as lost contact.
		if(info.transform.tag == "MovableBlock" || info.transform.tag == "CreatedBlock")
		{
			colliding = true;
			block = info.transform.GetComponent<MovableBlock>();
		}
	}

	void OnCollisionExit(Collision info)
	{
		if(info.transform.tag == "MovableBlock" || info.transform.tag == "CreatedBlock")
		{
			colliding = false;
			block = null;

		}
	}

	int debugCreateNum = 0;

	bool coolingDown = false;


	/// <summary>
	/// Zeroes xVel, disables input and sets the animator's externalOverride; UnFreezeInput undoes
	/// only the last two.
	/// </summary>
	void FreezeInput()
	{
		GetComponent<EntityMotor>().xVel = 0f;
		GetComponent<InputController>().canRecieveInput = false;
		GetComponent<EntityAnimator>().externalOverride = true;
	}

	void UnFreezeInput()
	{
		GetComponent<InputController>().canRecieveInput = true;
		GetComponent<EntityAnimator>().externalOverride = false;
	}
	
	void Update()
	{
		if(coolingDown)
		{
			cooldownTimer.Update(Time.deltaTime);
			if(cooldownTimer.complete)
			{
				coolingDown = false;
				UnFreezeInput();
			}
		}


		if(colliding)
		{
			if(block == null)
			{
				colliding = false;
			}

			else
			{
				float diffX = block.transform.position.x - transform.position.x;
				// Pushing needs the block within pushYThreshold vertically and on the side the
				// input faces. Direction times diffX is positive only when both share a sign, e.g.
				// direction 1 with the block at diffX 0.8.
				if(Mathf.Abs(block.transform.position.y - transform.position.y) < pushYThreshold && GetComponent<InputController>().direction * diffX> 0)
				{
					if(!pushing)
					{
						if(canMove)
						{
							GetComponent<EntityAnimator>().pushing = true;
						}

						pushing = true;
						// The timer restarts only on entering the pushing state, so the player
						// must hold against the block for pushTime before it moves.
						timer.ResetWithDuration(pushTime);

					}
					
				}
				else
				{
					if(pushing)
					{
						pushing = false;
						GetComponent<EntityAnimator>().pushing = false;
					}
				}
				

				if(pushing && canMove)
				{
					timer.Update(Time.deltaTime);
					if(timer.complete)
					{
						Debug.Log("Push");
						if(diffX > 0)
						{
							dir = 1;
						}
						else
						{
							dir = -1;
						}
						// Only a successful move plays the animation, starts the cooldown and
						// drops the push state.
						if(block.Move(dir))
						{
							GetComponent<Animator>().Play(pushAnimation);
							FreezeInput();
							coolingDown = true;
							cooldownTimer.ResetWithDuration(moveCooldownTime);
							pushing = false;
							GetComponent<EntityAnimator>().pushing = false;
						}

					}
				}
			}
		}

		if(debouncing)
		{
			bounceTimer.Update(Time.deltaTime);
			if(bounceTimer.complete)
			{
				debouncing = false;
			}
		}

		// Whenever contact is lost, through a collision exit or a null block above, the push state
		// and the animator's pushing flag are cleared.
		if(!colliding)
		{
			if(pushing)
			{
				pushing = false;
				GetComponent<EntityAnimator>().pushing = false;
			}

		}

		if(Input.GetKeyDown(KeyCode.Z))
		{
			if(canCreate)
			{

				if(GetComponent<EntityMotor>().grounded)
				{
					// Floor snaps the position to its grid cell, e.g. x 3.7 gives 3; the side
					// checks look at cells tempx plus and minus 1 in the same row.
					float tempx = Mathf.Floor(transform.position.x);
					float tempy = Mathf.Floor(transform.position.y);

					Vector3 offset = new Vector3(tempx + 0.5f, tempy + 1.5f, 0);

					bool hitLeft = false;
					bool hitRight = false;

					if(GridManager.Instance.CheckSquare(tempx+1f, tempy))
					{
						Debug.Log("hitright");
						hitRight = true;
						offset.x -=  1f;
					}


					if(GridManager.Instance.CheckSquare(tempx-1f, tempy))
					{
						Debug.Log("hitleft");
						hitLeft = true;
						offset.x +=  1f;
					}
	                // Every existing block tagged CreatedBlock is made to fizzle before the new
	                // one spawns.
	                DestroyPreviousBlocks();

	                GameObject block = (GameObject)Instantiate(createdBlockType, GridManager.Instance.GetMeA3x3Space(transform.position, GetComponent<Player>().currentRoom), Quaternion.identity);
	                block.GetComponent<MovableBlock>().Create();
	                block.transform.parent = GetComponent<Player>().currentRoom.transform;
	                block.name = "CreatedBlock" + (debugCreateNum++);

	                if(hitLeft && hitRight)
	                {
	                    block.GetComponent<MovableBlock>().shouldFizzle = true;
	                }
	                
					coolingDown = true;
					cooldownTimer.ResetWithDuration(createCooldownTime);
					FreezeInput();
					GetComponent<Animator>().Play(createAnimation);
				}



			}
			else if(canDestroy)
			{
				GameObject grounded = IsGroundedOnMovableBlock();
				if(grounded != null)
				{

					grounded.GetComponent<MovableBlock>().DestroyBlock();

					coolingDown = true;
					cooldownTimer.ResetWithDuration(destroyCooldownTime);
					FreezeInput();
					GetComponent<Animator>().Play(destroyAnimation);

				}	


			}

		}
	}

	void DestroyPreviousBlocks()
	{
	    GameObject[] destroys = GameObject.FindGameObjectsWithTag("CreatedBlock");
	    
	    foreach(GameObject g in destroys)
	    {
	        g.GetComponent<MovableBlock>().Fizzle();
	    }
	}

	GameObject IsGroundedOnMovableBlock()
	{
		EntityMotor m = GetComponent<EntityMotor>();
		foreach(GameObject g in m.grounds)
		{
			if(g.tag == "MovableBlock" || g.tag == "CreatedBlock")
			{
				return g;
			}
		}
		return null;
	}

	/// <summary>
	/// Maps a vector to a horizontal direction: 0 when it is mostly vertical or zero, otherwise the
	/// opposite sign of x, e.g. (2, 1) gives -1.
	/// </summary>
	int GetCollisionDirection(Vector3 rv)
	{

		if(Mathf.Abs(rv.y) > Mathf.Abs(rv.x))
		{
			return 0;
		}


		if(rv.x > 0)
		{
			return -1;
		}
		else if(rv.x < 0)
		{
			return 1;
		}
		return 0;
	}






}
