/*
 * Pauses the game and shows a message as a sequence of states: StartMessage dims the camera
 * (FadeOut), StartSpellOut reveals characters as the timer completes, a new Interrupt press after
 * completion runs FadeIn, and FinishMessage unpauses. Timing uses realtimeSinceStartup because
 * pausing sets Time.timeScale to zero. Awake must run before StartMessage, because it creates the
 * timer.
 */
using UnityEngine;

public class FadeMessage : MonoBehaviour 
{
	#region sub classes
	public enum State { Idle, FadeIn, SpellOut, FadeOut };
	#endregion
	
	#region public params
	
	public State state;
	public CameraFader fader;
	
	public TextMesh  messageText;
	
	public float fadeTime;
	public float spellOutSpeed;
	public float spellOutSpeedMultiplier;
	public float fadeAlpha = 0.7f;
	
	public int spellOutInd;
	public bool spellOutComplete;
	#endregion
	
	#region private params
	private UTimer  timer;
	private float  _realTime;
	private string  _message;
	#endregion
	
	#region public methods
	
	public void StartMessage(int messageNum)
	{
		Debug.Log("StartMessage");
		if(messageText == null)
			messageText = GetComponent<TextMesh>();
		// Pausing happens before the timings start; the fades and spell-out then run on real time.
		GameManager.Instance.PauseGame();
		//grab message
		_message = TransitionMessages.Instance.messages[messageNum];
		
		//get our delta
		_realTime = Time.realtimeSinceStartup;
		
		//start 
		StartFadeOut();
	}
	
	public void StartFadeOut()
	{
		state = State.FadeOut;
		fader.FadeOut(fadeAlpha);
		timer.ResetWithDuration(fadeTime);
	}
	
	public void StartSpellOut()
	{
		state = State.SpellOut;
		messageText.text = string.Empty;
		messageText.renderer.enabled = true;
		spellOutComplete = false;
		spellOutInd = 0;
		timer.ResetWithDuration(spellOutSpeed);
	}
	
	public void StartFadeIn()
	{
		state = State.FadeIn;
		messageText.renderer.enabled = false;
		fader.FadeIn();
		timer.ResetWithDuration(fadeTime);
	}
	
	public void FinishMessage()
	{
		state = State.Idle;
		GameManager.Instance.UnpauseGame();
	}
	#endregion
	
	#region MonoBehaviour methods
	private void Awake()
	{
		//setup resources
		timer = new UTimer();
		
		//set our material to the overlay queue
		renderer.material.renderQueue = 6001;
	}
	
	private void UpdateTimer()
	{
		float curr = Time.realtimeSinceStartup;
		// _realTime was seeded in StartMessage, so the first delta is measured from the message
		// start, not from application startup.
		float delta = curr - _realTime;
		_realTime = curr;
		
		
		timer.Update(delta);
	}
	
	//during idle, handle fading in and out
	private void Update()
	{
		if(state == State.FadeOut)
		{
			UpdateTimer();
			if(timer.complete)
			{
				StartSpellOut();
			}
		}
		else if(state == State.SpellOut)
		{
			float curr = Time.realtimeSinceStartup;
			float delta = curr - _realTime;
			_realTime = curr;
			
			//get burst if needed
			if(Input.GetButton("Interrupt"))
			{
				// Holding Interrupt speeds up the reveal by multiplying the elapsed real time.
				delta *= spellOutSpeedMultiplier;
			}			
			
			
			//update timer
			timer.Update(delta);
			
			if(timer.complete)
			{
				//flow to next letter
				int u = Mathf.FloorToInt(timer.u);
				// Advances by the whole part of timer.u, so a single completion can add zero, one
				// or more characters.
				spellOutInd += u;
				
				//no overshoot
				if(spellOutInd <= _message.Length)
				{
					//set text as necessary
					messageText.text = _message.Substring(0, spellOutInd);
				}
				else
				{
					// An index equal to the length already shows the full text but does not set
					// the flag, so one more advance is needed.
					messageText.text = _message;
					//raise flag
					spellOutComplete = true;
				}
				
				//reset timer
				timer.TimedReset();
			}
			
			
			//check for user input to close
			if(spellOutComplete && Input.GetButtonDown("Interrupt"))
			{
				// Needs a new press after completion, so holding Interrupt to speed the reveal
				// does not also close the message.
				StartFadeIn();
			}
			
		}
		else if(state == State.FadeIn)
		{
			UpdateTimer();
			if(timer.complete)
			{
				FinishMessage();
			}
		}
	}
	#endregion
}
