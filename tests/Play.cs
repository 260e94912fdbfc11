using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, builds what it needs from the start's Scenery pieces, and plays the
/// engine's part through the stand-in's host calls.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Scenery.Clear();
	}

	/// <summary>Frames of 0.02 s, one fixed step each.</summary>
	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
			Host.Frame(0.02f);
	}

	/// <summary>Presses the key for one frame, then releases it for another.</summary>
	protected static void Tap(KeyCode key)
	{
		Host.Press(key);
		Run(0.02f);
		Host.Release(key);
		Run(0.02f);
	}
}
