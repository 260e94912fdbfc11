/*
 * Lays out a row of collectable markers, one per interval, with collected ones first. On exit it
 * removes them when destroyOnExit is set.
 */
using UnityEngine;

public class ShowCollectablesAction : StateComponent
{
	public Level level;
	
	public float timeToShowAll;
	public float range;
	
	public bool destroyOnExit = true;
	
	public GameObject collectedType;
	public GameObject uncollectedType;
	public Transform collectableParent;
	
	private UTimer timer;
	private int ind;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// Spreads timeToShowAll evenly across the markers; for example, 2 seconds over 4
		// collectables adds one every 0.5 seconds.
		timer = new UTimer(timeToShowAll / (level.numCollectables));
		ind = 0;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		if (timer.complete && ind < level.numCollectables)
		{
			// TimedReset keeps any overshoot, so uneven frame times do not stretch the sequence.
			timer.TimedReset();
			AddNextCollectable();
			++ind;
		}
	}
	
	public override void ExitState (GameObject target, StateMachine machine)
	{
		if (destroyOnExit)
			foreach (Transform child in collectableParent)
				Object.Destroy(child.gameObject);
	}
	
	public void AddNextCollectable()
	{
		GameObject toAdd;
		if (ind < level.collected)
			toAdd = (GameObject)Object.Instantiate(collectedType);
		else
			toAdd = (GameObject)Object.Instantiate(uncollectedType);
		
		toAdd.transform.parent = collectableParent;
		
		// Spaces markers evenly starting at 0: with range 4 and 4 collectables, they sit at x = 0,
		// 1, 2 and 3.
		toAdd.transform.localPosition = Vector3.right * ind * range/(level.numCollectables);
	}
}
