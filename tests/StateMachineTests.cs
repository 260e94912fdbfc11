using UnityEngine;
using Xunit;

public class StateMachineTests : Play
{
	/// <summary>A state with its StateComponent, as a child of the machine.</summary>
	static T State<T>(string name, StateMachine machine) where T : StateComponent =>
		Scenery.Obj(name, machine.transform).AddComponent<T>();

	[Fact]
	public void Job10_RunnerChangesStateOnTimedThenKeyPressTransition()
	{
		var machine = Scenery.Obj("Machine").AddComponent<StateMachine>();
		var timed = State<TimedTransition>("Waiting", machine);
		var keyPress = State<KeyPressTransition>("Ready", machine);
		var done = State<StateComponent>("Done", machine);
		timed.targetState = keyPress.gameObject;
		timed.time = 0.1f;
		keyPress.transitionToState = done.gameObject;
		keyPress.key = KeyCode.Return;
		machine.currentState = timed.gameObject;
		machine.gameObject.AddComponent<StateMachineRunner>().stateMachine = machine;
		Scenery.Wake();

		Run(0.2f);
		Assert.Same(keyPress.gameObject, machine.currentState);

		Tap(KeyCode.Return);
		Assert.Same(done.gameObject, machine.currentState);
		Assert.Same(keyPress.gameObject, machine.previousState);
	}
}
