/*
 * Base for state behaviours: a state is a GameObject, and StateMachine calls these no-op hooks on
 * each StateComponent it holds. The two-argument EnterState is not virtual and passes null data,
 * so subclasses override the three-argument one.
 */
using UnityEngine;

public class StateComponent : MonoBehaviour
{
    public void EnterState(GameObject target, StateMachine machine)
    {
        EnterState(target, machine, null);
    }

    public virtual void EnterState(GameObject target, StateMachine machine, object data)
    {
    }

    public virtual void UpdateState(GameObject target, StateMachine machine, float delta)
    {
    }

    public virtual void ExitState(GameObject target, StateMachine machine)
    {
    }
}
