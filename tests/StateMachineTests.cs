/*
 * Tests the state machine and its transition components in a simulated scene. Each test builds a
 * runner with named child states through Machine and State, attaches transitions, calls
 * Scenery.Wake, then advances time with Run and input with Tap before checking the current and
 * previous states. Recorder writes every enter and exit into one static list so the tests can
 * check their order. The save tests point PlayerPrefs at a fresh temporary file, so a save
 * survives Scenery.Clear within a test but is not carried into other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StateMachineTests : Play
{
	/// <summary>Logs its state's enter and exit calls.</summary>
	class Recorder : StateComponent
	{
		/// <summary>
		/// Static, so every Recorder instance appends to this one list; a test clears it before
		/// Wake so earlier setup leaves no entries.
		/// </summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>
		/// The entry uses the state GameObject's name, giving lines such as "enter A".
		/// </summary>
		public override void EnterState(GameObject target, StateMachine machine, object data) => log.Add("enter " + name);
		public override void ExitState(GameObject target, StateMachine machine) => log.Add("exit " + name);
	}

	[Fact]
	public void Job10_RunnerChangesStateOnTimedThenKeyPressTransition()
	{
		StateMachineRunner runner = Machine("Waiting", "Ready", "Done");
		TimedTransition timed = State(runner, "Waiting").AddComponent<TimedTransition>();
		timed.targetState = State(runner, "Ready");
		timed.time = 0.1f;
		KeyPressTransition keyPress = State(runner, "Ready").AddComponent<KeyPressTransition>();
		keyPress.transitionToState = State(runner, "Done");
		keyPress.key = KeyCode.Return;
		Scenery.Wake();

		// 0.2 s is past the 0.1 s timer, so Waiting moves to Ready; Ready only leaves on Return,
		// so it stays there.
		Run(0.2f);
		Assert.Same(State(runner, "Ready"), runner.stateMachine.currentState);
		Tap(KeyCode.Return);
		Assert.Same(State(runner, "Done"), runner.stateMachine.currentState);
		Assert.Same(State(runner, "Ready"), runner.stateMachine.previousState);
	}

	[Fact]
	public void EachTransitionFiresOnItsOwnEvent()
	{
		// The states form a chain, and each transition points to the next name in this list.
		StateMachineRunner runner = Machine("Skip", "Button", "Press", "Release", "Random", "Near", "Loose", "Trigger", "End");
		GameObject kite = Scenery.Obj("Kite", null, 6, 0);
		State(runner, "Skip").AddComponent<SkipStateTransition>().transitionTo = State(runner, "Button");
		ButtonTransition button = State(runner, "Button").AddComponent<ButtonTransition>();
		button.buttonName = "Jump";
		button.targetState = State(runner, "Press");
		State(runner, "Press").AddComponent<PressTransition>().transitionTo = State(runner, "Release");
		State(runner, "Release").AddComponent<ReleaseTransition>().transitionTo = State(runner, "Random");
		RandomTimedTransition random = State(runner, "Random").AddComponent<RandomTimedTransition>();
		random.minTime = 0.05f;
		random.maxTime = 0.1f;
		random.targetState = State(runner, "Near");
		ProximityTransition near = State(runner, "Near").AddComponent<ProximityTransition>();
		near.targetPoint = new Vector3(5, 0, 0);
		near.distance = 1;
		near.targetState = State(runner, "Loose");
		LooseTargetTransition loose = State(runner, "Loose").AddComponent<LooseTargetTransition>();
		loose.targetTransform = kite.transform;
		loose.distance = 2;
		loose.transitionTo = State(runner, "Trigger");
		State(runner, "Trigger").AddComponent<Collider>().isTrigger = true;
		State(runner, "Trigger").AddComponent<EnterTriggerTransition>().transitionTo = State(runner, "End");
		Scenery.Wake();

		Run(0.04f);
		Assert.Equal("Button", runner.stateMachine.currentState.name);
		// Tapping Space satisfies the ButtonTransition named "Jump", as the following assertion
		// expects.
		Tap(KeyCode.Space);
		Assert.Equal("Press", runner.stateMachine.currentState.name);
		// One tap gives a press and a release, so Press leads to Release and Release leads to
		// Random within the short run that follows.
		Tap(KeyCode.Mouse0);
		Run(0.02f);
		Assert.Equal("Random", runner.stateMachine.currentState.name);
		// 0.12 s is past maxTime 0.1, so the random delay has ended whatever value between 0.05
		// and 0.1 was drawn.
		Run(0.12f);
		Assert.Equal("Near", runner.stateMachine.currentState.name);
		// The runner is now at distance 0 from the target point, inside the 1-unit radius.
		runner.transform.position = new Vector3(5, 0, 0);
		Run(0.04f);
		Assert.Equal("Loose", runner.stateMachine.currentState.name);
		// The kite moves from 1 unit away (x 6) to 4 units away (x 9), beyond the 2-unit distance,
		// so Loose hands over to Trigger.
		kite.transform.position = new Vector3(9, 0, 0);
		Run(0.04f);
		Assert.Equal("Trigger", runner.stateMachine.currentState.name);
		// A Player-tagged body starts 1.5 units above the runner; half a second of simulation
		// brings it into the Trigger state's trigger collider.
		var ball = new GameObject("Ball") { tag = "Player" };
		ball.transform.position = new Vector3(5, 1.5f, 0);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Collider>();
		Run(0.5f);
		Assert.Equal("End", runner.stateMachine.currentState.name);
	}

	[Fact]
	public void AStateIsExitedBeforeTheNextIsEnteredAndANestedMachineRunsInsideItsState()
	{
		StateMachineRunner runner = Machine("A", "B");
		State(runner, "A").AddComponent<Recorder>();
		GameObject b = State(runner, "B");
		b.AddComponent<Recorder>();
		StateMachine inner = b.AddComponent<StateMachine>();
		GameObject c = Scenery.Obj("C", b.transform), d = Scenery.Obj("D", b.transform);
		c.AddComponent<Recorder>();
		d.AddComponent<Recorder>();
		TimedTransition timed = c.AddComponent<TimedTransition>();
		timed.targetState = d;
		timed.time = 0.05f;
		// The inner machine starts in C directly, without a transition.
		inner.currentState = c;
		Recorder.log.Clear();
		Scenery.Wake();

		Run(0.02f);
		runner.SetState("B");
		// An unknown state name changes nothing; the log shows B is not exited here.
		runner.SetState("Nowhere");
		// 0.1 s is past C's 0.05 s timer, so the inner machine moves from C to D while B is
		// active.
		Run(0.1f);
		Assert.Same(c, inner.previousState);
		runner.SetState("A");

		// When A is left, B is exited before the inner D, and the new A is entered only after both
		// exits.
		Assert.Equal(new[] { "enter A", "exit A", "enter B", "enter C", "exit C", "enter D", "exit B", "exit D", "enter A" }, Recorder.log);
		Assert.Equal("B", runner.stateMachine.previousState.name);
		// The nested machine acts on the outer runner's GameObject rather than on its own state
		// object.
		Assert.Same(runner.gameObject, inner.target);
	}

	[Theory]
	[InlineData(SaveGameAction.SaveState.Intro, "Intro")]
	[InlineData(SaveGameAction.SaveState.Level1Complete, "Level1")]
	[InlineData(SaveGameAction.SaveState.Level2Complete, "Level2")]
	[InlineData(SaveGameAction.SaveState.Level3Complete, "Level3")]
	[InlineData((SaveGameAction.SaveState)7, "Continue")]
	public void ContinueGoesToTheStateTheSaveNames(SaveGameAction.SaveState saved, string expected)
	{
		// A new temporary prefs file keeps each case's saved value separate.
		Host.PrefsFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
		PlayerPrefs.SetInt("SaveState", (int)saved);
		StateMachineRunner runner = Machine("Continue", "Intro", "Level1", "Level2", "Level3");
		ContinueGameAction resume = State(runner, "Continue").AddComponent<ContinueGameAction>();
		resume.introMachine = runner.stateMachine;
		resume.introState = State(runner, "Intro");
		resume.level1CompleteState = State(runner, "Level1");
		resume.level2CompleteState = State(runner, "Level2");
		resume.level3CompleteState = State(runner, "Level3");
		Scenery.Wake();

		Run(0.04f);
		Tap(KeyCode.Return);
		Assert.Equal(expected, runner.stateMachine.currentState.name);
	}

	[Fact]
	public void Job13_ANewGameSavesAndTheNextRunContinuesFromTheSave()
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		StateMachine title = null;
		// Input starts disabled so the test can check that starting from the title screen enables
		// it again.
		Action titleScreen = () =>
		{
			title = Scenery.Title(Scenery.Audio());
			king.GetComponent<InputController>().canRecieveInput = false;
		};
		Host.PrefsFile(file);
		World(4, titleScreen);
		// The prefs file is still empty, so the title opens on NewGame.
		Assert.Equal("NewGame", title.currentState.name);
		Tap(KeyCode.Return);
		Assert.Equal("Intro", title.currentState.name);
		Assert.True(king.GetComponent<InputController>().canRecieveInput);

		Scenery.Clear();
		// Reusing the same file lets the second run read what the first run saved.
		Host.PrefsFile(file);
		World(4, titleScreen);
		Assert.Equal("Continue", title.currentState.name);
		Tap(KeyCode.Return);
		Assert.Equal("Intro", title.currentState.name);

		// Continue disabled, then Escape: quitting writes it, so the next run opens on a new game.
		StateMachineRunner off = Machine("Idle", "Off");
		State(off, "Off").AddComponent<EnableContinueAction>().disableContinue = true;
		Scenery.Wake();
		Run(0.02f);
		off.SetState("Off");
		// The Escape tap quits the host, and quitting writes the disabled-continue setting to the
		// file.
		Tap(KeyCode.Escape);
		Assert.True(Host.quit);
		Scenery.Clear();
		Host.PrefsFile(file);
		World(4, titleScreen);
		Assert.Equal("NewGame", title.currentState.name);
		File.Delete(file);
	}
}
