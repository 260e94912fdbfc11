/*
 * Drives one StateMachine each tick, from Update or FixedUpdate as timeFrame selects. The first
 * tick enters the current state, and every tick then updates it. RealTime measures the delta
 * itself from realtimeSinceStartup, starting from Awake.
 */
using UnityEngine;

public class StateMachineRunner : MonoBehaviour
{
    public StateMachine stateMachine;
    public bool started = false;
    public GameObject target;
    private float currentTime;

    public TimeFrame timeFrame = TimeFrame.FixedDeltaTime;
    public enum TimeFrame
    {
        DeltaTime,
        FixedDeltaTime,
        RealTime
    }

    private void Awake()
    {
        currentTime = Time.realtimeSinceStartup;
        // Without a target, the runner's own GameObject is passed to the states.
        if (!target)
        {
            target = gameObject;
        }
    }

    private void Update()
    {
        if (timeFrame == TimeFrame.DeltaTime)
        {
            UpdateStateMachine(Time.deltaTime);
        }
        else if (timeFrame == TimeFrame.RealTime)
        {
            float newTime = Time.realtimeSinceStartup;
            // The first RealTime delta covers the time since Awake; each later one covers the time
            // since the previous Update.
            float delta = newTime - currentTime;
            currentTime = newTime;
            UpdateStateMachine(delta);
        }
    }

    private void FixedUpdate()
    {
        if (timeFrame == TimeFrame.FixedDeltaTime)
        {
            UpdateStateMachine(Time.fixedDeltaTime);
        }
    }

    private void UpdateStateMachine(float delta)
    {
        if (!started)
        {
            started = true;
            // The top-level machine gets null as its own parent machine.
            stateMachine.EnterState(target, null, null);
        }
        stateMachine.UpdateState(target, null, delta);
    }

    public void SetState(GameObject state)
    {
        stateMachine.SetState(state);
    }

    public void SetState(string state)
    {
        // Transform.Find looks up a child by name or slash path under the machine; an unknown name
        // is ignored.
        Transform trans = stateMachine.transform.Find(state);
        if (trans != null)
        {
            SetState(trans.gameObject);
        }
    }
}
