/*
 * A state machine whose current state is a GameObject; entering, updating or exiting it forwards
 * the call to every StateComponent on that object, passing itself as the machine. Because it is a
 * StateComponent, it can sit on a state object and run nested inside another machine. SetState
 * exits the old state, records it as previousState, and enters the new one with the given data.
 */
using UnityEngine;

public class StateMachine : StateComponent
{
    public GameObject target;
    public GameObject currentState;
    public GameObject previousState;
    public bool DEBUG = false;

    public override void EnterState(GameObject target, StateMachine stateMachine, object data)
    {
        if (DEBUG)
        {
            Debug.Log("ENTERING STATE: " + currentState.name);
        }
        // The target is stored so that SetState, which has no target argument, can pass it on.
        this.target = target;
        // Components are fetched on every call, so those added to or removed from the state object
        // take effect on the next hook.
        StateComponent[] components = currentState.GetComponents<StateComponent>();
        for (int i = 0; i < components.Length; i++)
        {
            if (DEBUG)
            {
                Debug.Log(i + " - Calling EnterState on: " + components[i].GetType());
            }
            components[i].EnterState(target, this, data);
        }
    }

    public override void UpdateState(GameObject target, StateMachine machine, float delta)
    {
        this.target = target;
        StateComponent[] components = currentState.GetComponents<StateComponent>();
        for (int i = 0; i < components.Length; i++)
        {
            components[i].UpdateState(target, this, delta);
        }
    }

    public override void ExitState(GameObject target, StateMachine stateMachine)
    {
        this.target = target;
        StateComponent[] components = currentState.GetComponents<StateComponent>();
        for (int i = 0; i < components.Length; i++)
        {
            components[i].ExitState(target, this);
        }
    }

    public void SetState(GameObject state)
    {
        SetState(state, null);
    }

    public void SetState(GameObject state, object data)
    {
        // No exit is sent the first time, when no state has been set yet.
        if (currentState)
        {
            ExitState(target, this);
            previousState = currentState;
        }
        currentState = state;
        EnterState(target, this, data);
    }
}
