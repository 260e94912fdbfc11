/*
 * Mirrors SwapPlaceholderWithPlayer: puts the placeholder where the player is and parks the player
 * at OffscreenPosition. Icons that followed the player's IconPosition child are pointed at the
 * placeholder's.
 */
using UnityEngine;

public class SwapPlayerWithPlaceholder : StateComponent
{
	public GameObject placeholder;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// The placeholder moves first so that it takes the player's old position.
		placeholder.transform.position = player.transform.position;
		player.transform.position = GameObject.Find("OffscreenPosition").transform.position;
		
		Transform playerIconSpot = player.transform.FindChild("IconPosition");
		Transform toIconSpot = placeholder.transform.FindChild("IconPosition");
		
		GameObject[] icons = GameObject.FindGameObjectsWithTag("Icon");
		
		for (int i = 0; i < icons.Length; i++)
		{
			if (icons[i].GetComponent<IconControl>().target == playerIconSpot)
			{
				icons[i].GetComponent<IconControl>().target = toIconSpot;
			}
		}
		
		Debug.Log("Player Position: " + player.transform.position);
	}
}
