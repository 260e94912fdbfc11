/*
 * On entry stores saveState as an integer under SaveState and writes preferences out at once; for
 * example, Level2Complete stores 2.
 */
using UnityEngine;

public class SaveGameAction : StateComponent
{
	public enum SaveState
	{
		Intro,
		Level1Complete,
		Level2Complete,
		Level3Complete,
	}
	
	public SaveState saveState;
	
public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		PlayerPrefs.SetInt("SaveState", (int)saveState);
		PlayerPrefs.Save();
	}
}
