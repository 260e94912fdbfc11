/*
 * Sets the linked indicator's canFadeIn while a Player-tagged collider is inside this trigger and
 * clears it when that collider leaves.
 */
using UnityEngine;

public class IndicatorFaderTrigger : MonoBehaviour 
{
	public IndicatorFader indicator;
	
	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			indicator.canFadeIn = true;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			indicator.canFadeIn = false;
		}
	}
}
