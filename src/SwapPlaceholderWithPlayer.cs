/*
 * Moves the player onto the placeholder and parks the placeholder at OffscreenPosition. Every
 * Icon-tagged object that followed the placeholder's IconPosition child is pointed at the player's
 * IconPosition instead.
 */
using UnityEngine;

public class SwapPlaceholderWithPlayer : StateComponent
{
	public GameObject placeholder;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.transform.position = placeholder.transform.position;
		placeholder.transform.position = 
			GameObject.Find("OffscreenPosition").transform.position;
		
		Transform playerIconSpot = player.transform.FindChild("IconPosition");
		Transform toIconSpot = placeholder.transform.FindChild("IconPosition");
		
		GameObject[] icons = GameObject.FindGameObjectsWithTag("Icon");

		for (int i = 0; i < icons.Length; i++)
		{
			// Icons aimed elsewhere keep their target; each Icon-tagged object needs an
			// IconControl.
			if (icons[i].GetComponent<IconControl>().target == toIconSpot)
			{
				icons[i].GetComponent<IconControl>().target = playerIconSpot;
			}
		}
	}
}
