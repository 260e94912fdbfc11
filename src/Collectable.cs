/*
 * A pickup that starts collecting when the player enters its trigger. It shrinks toward the player
 * over collectTweenTime, sends OnCollected to its parents, bursts particles and plays its sound.
 * Once the tween completes it is destroyed two seconds later and, if messageNum is set, starts
 * that message once.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {
	
	GameObject player;
	
	public float collectTweenTime;
	bool tweening = false;
	UTimer timer;
	Vector3 startPosition;
	Vector3 startScale;
	bool messageTriggered = false;
	
	public int messageNum = -1;
	public AudioClip sound;
	
	void Start()
	{
		timer = new UTimer(collectTweenTime);

	}
	
	void Update()
	{
		
		if(tweening)
		{
			
			timer.Update(Time.deltaTime);
			// Lerps toward the player's current position each frame, so it follows a moving
			// player.
			transform.position = Vector3.Lerp(startPosition, player.transform.position, timer.u_clamped);
			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, timer.u_clamped);
			
			if(timer.complete)
			{
				Destroy(gameObject, 2);

				if(!messageTriggered && messageNum != -1)
				{
					Camera.main.GetComponentInChildren<FadeMessage>().StartMessage(messageNum);
					messageTriggered = true;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!tweening)
		{
			// Set on any trigger entry, but only a player entry starts the tween.
			startPosition = transform.position;
			if(other.gameObject.tag == "Player")
			{
				player = other.gameObject;
				tweening = true;
				startScale = transform.localScale;
				SendMessageUpwards("OnCollected", this, SendMessageOptions.DontRequireReceiver);


				
				if(GetComponentInChildren<ParticleSystem>())
				{
					GetComponentInChildren<ParticleSystem>().startSpeed = 6f;
					GetComponentInChildren<ParticleSystem>().Emit(30);
					
				}
				
				GameObject.Find("AudioManager").GetComponent<AudioManager>().PlaySound(sound);

			}
		}
		
	}
}
