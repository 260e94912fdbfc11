/*
 * Starts a crossfade on the assigned AudioManager to the configured clip over crossfadeTime
 * whenever the state machine enters the state this component sits on.
 */
using UnityEngine;

public class AudioCrossfadeAction : StateComponent {
    
    public AudioManager manager;
    public AudioClip clip;
    public float crossfadeTime;
    
    public override void EnterState (GameObject target, StateMachine machine, object data) {
        manager.CrossfadeToClip(clip, crossfadeTime);
    }
}
