using UnityEngine;

public class GameManager : MonoBehaviour {
	
	//Singleton
	private static GameManager _instance = null;
	/// <summary>
	/// Null until a GameManager wakes; the last one to wake replaces the earlier one.
	/// </summary>
	public static GameManager Instance
	{
		get{ return _instance; }
	}
	
	public static bool showIntroScreen = false;
	
	//game state

	public bool paused = false;
	public RoomTransition defaultTransition;
		// Use this for initialization
	void Awake () 
	{
		//setup singleton
		_instance = this;
		
		//get rid of cursor
		Screen.showCursor = false;
	}
	
	void Start () 
	{
	}
	
	
	//do level wide pausation
	public void PauseGame()
	{
		//completely pause the game
		Time.timeScale = 0.0f;
		
		//pause everything. 
		//Doesnt pause exotic things like particles
		//Also disables input
		Object[] gos = FindObjectsOfType(typeof(GameObject));
		// timeScale is already 0 before the handlers run. FindObjectsOfType finds only active
		// objects.
		foreach(GameObject go in gos)
		{
			go.SendMessage("HandleGamePause", SendMessageOptions.DontRequireReceiver);
		}
		
		//set our state
		paused = true;
	}
	
	public void UnpauseGame()
	{
		//unpause our state
		paused = false;
		
		//broadcast our state
		Object[] gos = FindObjectsOfType(typeof(GameObject));
		foreach(GameObject go in gos)
		{
			go.SendMessage("HandleGameUnpause", SendMessageOptions.DontRequireReceiver);
		}
		
		
		// timeScale is restored only after every unpause handler has run.
		Time.timeScale = 1.0f;
	}
	
	private void SetCorrectResolution()
	{
		
		float aspect = 
				((float)Screen.currentResolution.width / 
				(float)Screen.currentResolution.height);
		
		
		Debug.Log("GameManager::SetCorrectResolution: " + aspect);	
		// Any non-square screen gets a 16:9 band, and width / 16 is integer division. For example,
		// 1920×1200 gives h = 120 × 9 = 1080 and b = (1200 - 1080) / 2 = 60.
		if(aspect != 1.0f)
		{
			//compute current screen ratio
			float sh = Screen.currentResolution.width / 16;
			float h = sh * 9;
			
			//compute new height
			float b = (Screen.currentResolution.height - h) / 2;

			//create new viewport
			Rect view = new Rect(0, 
									b, 
									Screen.currentResolution.width,
									h);
			
			//handle all cameras		
			Camera[] cameras = (FindObjectsOfType(typeof(Camera)) as Camera[]);
			
			Debug.Log("GameManager::SetCorrectResolution: " + cameras.Length);
			//set all cameras to new pixel area
			for(int i = 0; i < cameras.Length; i++)
			{
				cameras[i].pixelRect = view;
				Debug.Log(cameras[i].pixelRect);
			}
		}
	}
}
