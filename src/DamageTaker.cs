/*
 * Stuns an entity on damage for stunDuration. StartStun disables input and the Player component,
 * starts blinking, lifts the speed limit and moves the entity to the damaged-player layer.
 * StopStun reverses each step once Update sees the timer finish.
 */
using UnityEngine;

public class DamageTaker : MonoBehaviour {

	public float stunDuration = 2.5f;

	UTimer stunTimer;
	bool stunned = false;
	
	// Update is called once per frame
	void Update () {
		
		if(stunned)
		{
			stunTimer.Update(Time.deltaTime);
			
			if(stunTimer.u >= 1.0f)
			{
				StopStun();
			}
		}
		
	}
	
	public void TakeDamage(float damage)
	{
		// The damage amount is unused, so every hit gives the same stun.
		StartStun(stunDuration);
	}

	public void StartStun(float duration)
	{
		stunned = true;
		// Each stun gets a fresh timer, so a hit during a stun restarts the full duration.
		stunTimer = new UTimer(duration);
		if(GetComponent<InputController>())
		{
			GetComponent<InputController>().enabled = false;
		}
		if(GetComponent<Player>())
		{
			GetComponent<Player>().enabled = false;
		}
		if(GetComponent<Blinker>())
		{
			GetComponent<Blinker>().StartBlinking();
		}
		if(GetComponent<EntityMotor>())
		{
			GetComponent<EntityMotor>().limitSpeed = false;
		}

		if(GetComponent<Entity>())
		{
			GetComponent<Entity>().MoveToLayer(CollisionLayerManager.DamagedPlayer);
		}
	}

	public void StopStun()
	{
		stunned = false;
		if(GetComponent<InputController>())
		{
			GetComponent<InputController>().enabled = true;
		}
		if(GetComponent<Player>())
		{
			GetComponent<Player>().enabled = true;
		}
		if(GetComponent<Blinker>())
		{
			GetComponent<Blinker>().StopBlinking();
		}
		if(GetComponent<EntityMotor>())
		{
			GetComponent<EntityMotor>().limitSpeed = true;
		}
		if(GetComponent<Entity>())
		{
			GetComponent<Entity>().MoveToLayer(CollisionLayerManager.Player);
		}
	}
}
