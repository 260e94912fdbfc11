using UnityEngine;

/// <summary>
/// Counts elapsed time toward a duration; u is progress, where 1 means done.
/// </summary>
public class UTimer
{
	public float duration;
	public float elapsed;
	
	public bool noExtrapolate;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UTimer"/> class.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	public UTimer(float duration)
	{
		this.duration = duration;
		elapsed = 0;
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UTimer"/> class.
	/// </summary>
	public UTimer()
	{
		this.duration = 1;
		elapsed = 0;
	}
	
	/// <summary>
	/// Update the specified delta. Should probably use deltaTime.
	/// </summary>
	/// <param name='d'>
	/// Delta.
	/// </param>
	public void Update(float d)
	{
		elapsed += d;
		// With noExtrapolate set, elapsed stays within 0 to duration.
		if (noExtrapolate)
		{
			if (elapsed > duration)
				elapsed = duration;
			else if (elapsed < 0)
				elapsed = 0;
		}
	}
	
	/// <summary>
	/// Reset the timer.
	/// </summary>
	public void Reset()
	{
		elapsed = 0;
	}
	
	/// <summary>
	/// Do a reset, but keep any extra time'
	/// </summary>
	public void TimedReset()
	{
		// For example, with duration 1 and elapsed 1.3, 0.3 carries into the next cycle.
		if (elapsed > duration)
			elapsed -= duration;
		else
			elapsed = 0;
	}
	
	/// <summary>
	/// Resets with duration.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	public void ResetWithDuration(float duration)
	{
		this.duration = duration;
		elapsed = 0;
	}
	
	/// <summary>
	/// Timed reset with duration.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	public void TimedResetWithDuration(float duration)
	{
		// The overshoot is measured against the old duration before the new one is set.
		TimedReset();
		this.duration = duration;
	}
	
	/// <summary>
	/// Gets the u value of the timer. 
	/// </summary>
	/// <value>
	/// The u.
	/// </value>
	public float u
	{
		get
		{
			// A zero duration divides by zero, giving infinity or NaN.
			return elapsed/duration;
		}
	}
	
	/// <summary>
	/// Gets the u value of the timer, but clamps it between 0 and 1.
	/// </summary>
	/// <value>
	/// The u_clamped.
	/// </value>
	public float u_clamped
	{
		get
		{
			// Caps only the top; a negative elapsed still gives a u below 0.
			if (u > 1)
				return 1;
			return u;
		}
	}
	
	/// <summary>
	/// Returns true if the timer has completed
	/// </summary>
	/// <value>
	/// The complete.
	/// </value>
	public bool complete
	{
		get
		{
			// Zero duration with zero elapsed gives NaN here, so it never completes.
			return u >= 1;
		}
	}
	
	public void overrideTimer()
	{
		// Forces completion on the next check.
		elapsed = duration;
	}
}
