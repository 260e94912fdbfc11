/*
 * Fades a renderer's material between transparent and opaque copies of its starting colour through
 * a four-value state machine. FadeIn and FadeOut set the state and reset fadeTimer. Update
 * advances the timer, lerps the colour, and settles into FadedIn or FadedOut once the timer
 * completes. With realTime set, the timer runs on realtimeSinceStartup, so fades continue while
 * the time scale is zero.
 */
using UnityEngine;

public class CameraFader : MonoBehaviour {

	private Color _fadedOutColor;
	private Color _fadedInColor;

	public State state = State.FadedIn;

	public UTimer fadeTimer;
	public bool realTime = true;
	public float lastUpdateTime;

	public float fadeTime = 0.3f;

	public enum State
	{
		FadedOut,
		FadingIn,
		FadedIn,
		FadingOut
	}

	public void FadeOut()
	{
		FadeOut(1,fadeTime);
	}

	public void FadeIn()
	{
		FadeIn(fadeTime);
	}

	public void FadeIn(float time)
	{
		state = State.FadingIn;
		fadeTimer.ResetWithDuration(time);
		
		if(realTime)
		{
			// Resets the real-time baseline so the first Update does not count time that passed
			// before the fade began.
			lastUpdateTime = Time.realtimeSinceStartup;
		}
	}

	public void FadeOut(float alpha)
	{
		FadeOut(alpha,fadeTime);
	}

	public void FadeOut(float alpha, float time)
	{
		// Only the faded-out alpha changes, e.g. 0.5 for a half-dark cover; it persists for later
		// fades and for InstantClose.
		_fadedOutColor.a = alpha;
		state = State.FadingOut;
		fadeTimer.ResetWithDuration(time);

		if(realTime)
		{
			lastUpdateTime = Time.realtimeSinceStartup;
		}
	}

	public void InstantClose()
	{
		GetComponent<Renderer>().material.color = _fadedOutColor;
		state = State.FadedOut;
	}

	public void InstantOpen()
	{
		GetComponent<Renderer>().material.color = _fadedInColor;
		state = State.FadedIn;
	}

	void Awake () 
	{
		_fadedOutColor = GetComponent<Renderer>().material.color;
		_fadedInColor = _fadedOutColor;
		_fadedOutColor.a = 1;
		_fadedInColor.a = 0;

		if(state == State.FadedIn)
		{
			GetComponent<Renderer>().material.color = _fadedInColor;
		}
		else
		{
			GetComponent<Renderer>().material.color = _fadedOutColor;

		}


		fadeTimer = new UTimer(fadeTime);



		Debug.Log(GetComponent<Renderer>().material.renderQueue);

		// A render queue of 6000 draws this material after any material in a lower queue.
		GetComponent<Renderer>().material.renderQueue = 6000;
	}

	void UpdateFadeTimer()
	{
		if(!realTime)
		{
			fadeTimer.Update(Time.deltaTime);
		}

		else
		{
			float newRealTime = Time.realtimeSinceStartup;
			float diff = newRealTime - lastUpdateTime;
			fadeTimer.Update(diff);
			lastUpdateTime = newRealTime;
		}
	}
	
	void Update () 
	{
		if(state == State.FadingOut)
		{
			UpdateFadeTimer();

			GetComponent<Renderer>().material.color = Color.Lerp(_fadedInColor,_fadedOutColor,fadeTimer.u);


			if(fadeTimer.complete)
			{
				state = State.FadedOut;
			}
		}
		if(state == State.FadingIn)
		{
			UpdateFadeTimer();

			GetComponent<Renderer>().material.color = Color.Lerp(_fadedOutColor,_fadedInColor,fadeTimer.u);

			
			if(fadeTimer.complete)
			{
				state = State.FadedIn;
			}
		}
	}

}
