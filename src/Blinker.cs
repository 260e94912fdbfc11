/*
 * Toggles every child MeshRenderer off and on while blinking is set, staying off for offTime and
 * on for onTime. Update advances one timer and, at each expiry, resets it with the next phase's
 * duration.
 */
using UnityEngine;

public class Blinker : MonoBehaviour {

	public float offTime = 0.2f;
	public float onTime = 0.2f;

	public bool blinking = false;

	bool on = false;

	UTimer freqTimer;

	// Use this for initialization
	void Start () {
	
		freqTimer = new UTimer(offTime);

	}
	
	// Update is called once per frame
	void Update () {
	
		if(blinking)
		{
			freqTimer.Update(Time.deltaTime);

			if(freqTimer.u >= 1.0f)
			{
				if(on)
				{
					freqTimer.Reset();
					freqTimer.duration = offTime;
					on = false;
					TurnOffGeometry();
				}
				else
				{
					freqTimer.Reset();
					freqTimer.duration = onTime;
					on = true;
					TurnOnGeometry();

				}

			}


		}



	}

	/// <summary>
	/// Blinking always starts in the off phase, hiding geometry at once.
	/// </summary>
	public void StartBlinking()
	{
		freqTimer.Reset();
		freqTimer.duration = offTime;
		on = false;
		TurnOffGeometry();
		blinking = true;
	}

	public void StopBlinking()
	{
		// Stopping leaves the geometry visible, whichever phase it was in.
		TurnOnGeometry();
		blinking = false;

	}

	public void TurnOffGeometry()
	{
		foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
		{
			m.enabled = false;
		}
	}

	public void TurnOnGeometry()
	{
		foreach(MeshRenderer m in GetComponentsInChildren<MeshRenderer>())
		{
			m.enabled = true;
		}
	}
}
