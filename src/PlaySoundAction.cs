/*
 * On entry hands sound and pitchMod, which defaults to 1, to the AudioManager's PlaySound.
 */
using UnityEngine;

public class PlaySoundAction : StateComponent
{
	public AudioManager manager;
	public AudioClip sound;
	public float pitchMod = 1;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		manager.PlaySound(sound, pitchMod);
	}
}
