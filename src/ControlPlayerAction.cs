/*
 * On entry finds the Player-tagged object and changes one of its abilities: whether it takes
 * input, which single block operation BlockManipulator allows, or whether IconSwapper may swap.
 */
using UnityEngine;

public class ControlPlayerAction : StateComponent
{
	public enum Control
	{
		AssumeControl,
		RelinquishControl,
		GrantCreateBlocks,
		GrantDestroyBlocks,
		GrantPushBlocks,
		EnableSwapping,
		DisableSwapping,
	}
	
	public Control control;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		
		// The sense is inverted: AssumeControl turns player input off, and RelinquishControl turns
		// it back on.
		if (control == Control.AssumeControl)
			player.GetComponent<InputController>().canRecieveInput = false;
		else if (control == Control.RelinquishControl)
			player.GetComponent<InputController>().canRecieveInput = true;
		
		else if (control == Control.GrantCreateBlocks)
		{
			// Each Grant option enables exactly one of create, destroy and move and disables the
			// other two, so only one block mode is ever active after this action.
			player.GetComponent<BlockManipulator>().canCreate = true;
			player.GetComponent<BlockManipulator>().canDestroy = false;
			player.GetComponent<BlockManipulator>().canMove = false;
			
		}
		else if (control == Control.GrantDestroyBlocks)
		{
			player.GetComponent<BlockManipulator>().canCreate = false;
			player.GetComponent<BlockManipulator>().canDestroy = true;
			player.GetComponent<BlockManipulator>().canMove = false;
		}
		else if (control == Control.GrantPushBlocks)
		{
			player.GetComponent<BlockManipulator>().canCreate = false;
			player.GetComponent<BlockManipulator>().canDestroy = false;
			player.GetComponent<BlockManipulator>().canMove = true;
		}
		
		else if (control == Control.EnableSwapping)
		{
			player.GetComponent<IconSwapper>().canSwap = true;
			// Enabling also calls SwapIcon once, right away, as part of entering this state.
			player.GetComponent<IconSwapper>().SwapIcon();
		}
		else if (control == Control.DisableSwapping)
			player.GetComponent<IconSwapper>().canSwap = false;
	}
}
