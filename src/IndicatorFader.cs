/*
 * Fades the alpha of every child renderer's material to timer.u_clamped. Pressing any listed key
 * sets FadingOut, and releasing one sets FadingIn. While fading in, the timer runs forward only if
 * canFadeIn is set (IndicatorFaderTrigger sets it) and runs backward otherwise. FadingOut runs the
 * timer backward only if canFadeOut is set; otherwise the alpha holds.
 */
using UnityEngine;

public class IndicatorFader : MonoBehaviour 
{
	#region sub classes
	public enum State {
		FadingIn,
		FadingOut
	}
	#endregion

	#region public parameters
	public KeyCode[] keys;
	public State state;
	public float fadeTime;
	public bool dieOnRoomReset = true;
	public bool canFadeIn;
	public bool canFadeOut;
	#endregion
	
	#region private parameters
	
	private bool firstReset = false;
	private UTimer timer;
	#endregion
	
		// Use this for initialization
	void Start ()
	{
		timer = new UTimer(fadeTime);
		timer.noExtrapolate = true;
		
	}
	
	private bool CheckKeyDown()
	{
		for(int i = 0; i < keys.Length; i++)
		{
			if(Input.GetKeyDown(keys[i]))
				return true;
		}
		return false;
	}
	
	private bool CheckKeyUp()
	{
		for(int i = 0; i < keys.Length; i++)
		{
			if(Input.GetKeyUp(keys[i]))
				return true;
		}
		return false;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(state == State.FadingIn)
		{
			if(canFadeIn)
				timer.Update(Time.deltaTime);
			else
				timer.Update(Time.deltaTime * -1);
		}
		
		if(state == State.FadingOut && canFadeOut)
		{
			timer.Update(Time.deltaTime * -1);
		}
		
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renderers.Length; i++)
		{
			Color c = renderers[i].material.color;
			c.a = timer.u_clamped;
			renderers[i].material.color = c;
		}
		
		// The key checks run after the alpha is applied, so a state change shows from the next
		// frame.
		if(CheckKeyDown())
		{
			state = State.FadingOut;
		}
		
		if(CheckKeyUp())
		{
			state = State.FadingIn;
		}
	}
	
	/// <summary>
	/// The first call only sets the flag; later calls destroy the object if dieOnRoomReset is set.
	/// </summary>
	public void ResetRoom()
	{
		if(!firstReset)
			firstReset = true;
		else
		{
			if(dieOnRoomReset)
				Destroy(gameObject);
		}
	}
}
