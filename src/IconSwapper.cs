using UnityEngine;

public class IconSwapper : MonoBehaviour 
{
	
	public Transform activeTarget;
	public Transform holdingTarget;
	public IconControl[] icons;

	public int currentIcon;
	
	public bool canSwap = false;
	
	/// <summary>
	/// Cycles to the next icon, wrapping to 0, and gives its ability to the player.
	/// </summary>
	public void SwapIcon()
	{
		//get the position of the active block
		Vector3 pos = icons[currentIcon].transform.position;
		
		//set our previous icon to floating
		icons[currentIcon].target = holdingTarget;
		
		
		//move to the next icon
		++currentIcon;
		if(currentIcon >= icons.Length)
			currentIcon = 0;
		
		//wake up icon if necessary
		if(!icons[currentIcon].gameObject.activeSelf)
			icons[currentIcon].gameObject.SetActive(true);
		
		//set our new icon to be the active one
		icons[currentIcon].target = activeTarget;
		
		// The new icon takes the old icon's spot unless that spot is more than one unit from
		// activeTarget.
		if(Vector3.Distance(activeTarget.position, pos) > 1)
			pos = activeTarget.position;
		
		//transform it to prot
		icons[currentIcon].transform.position = pos;

		//set our new target to follow
		icons[currentIcon].following = true;
		
		//give abilites to player
		SetAbility(currentIcon);
	}
	
	private void Update()
	{
		if(canSwap)
		{
			if(Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.LeftShift))
			{
				SwapIcon();
			}
		}
	}
	
	private void SetAbility(int ability)
	{
		// Index 0 moves, 1 creates and 2 destroys; other indices leave the flags unchanged.
		if(ability == 1)
		{
			GetComponent<BlockManipulator>().canCreate = true;
			GetComponent<BlockManipulator>().canDestroy = false;
			GetComponent<BlockManipulator>().canMove = false;
		}
		if(ability == 2)
		{
			GetComponent<BlockManipulator>().canCreate = false;
			GetComponent<BlockManipulator>().canDestroy = true;
			GetComponent<BlockManipulator>().canMove = false;
		}
		if(ability == 0)
		{
			GetComponent<BlockManipulator>().canCreate = false;
			GetComponent<BlockManipulator>().canDestroy = false;
			GetComponent<BlockManipulator>().canMove = true;
		}
	}
	
}
