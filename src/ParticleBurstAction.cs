/*
 * On entry makes one DoEmit call on emitController for numParticles particles, 30 by default.
 */
using UnityEngine;

public class ParticleBurstAction : StateComponent
{
	public ParticleEmitController emitController;
	public int numParticles = 30;

	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		emitController.DoEmit(numParticles);
	}
}
