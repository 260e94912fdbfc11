/*
 * Moves a camera toward a target while keeping its view inside cameraArea, and letterboxes the
 * viewport to 16:9. Start and FixedUpdate pass the target position through ClampCameraPosition,
 * and the warp methods jump there at once. HoldAtPosition pins the camera by setting holdPosition,
 * which blocks following and WarpToPosition but not HardWarpToPosition.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    //Set this in the inspector.
    public Transform target;
    public Vector2 allowedDifference;
    public Rect cameraArea;
    public bool holdPosition = false;

    public float damp = .1f;
    
    private float currentScreenWidth;
    private float currentScreenHeight;
    
    void Start()
    {
    	if(target == null)
    	{
    		target = GameObject.FindGameObjectWithTag("Player").transform;
    	}
    	

    	if(!holdPosition)
    	{
			transform.position = ClampCameraPosition(target.position);
		}
		
		camera.aspect = 16f/9f;
	    
	    
	    currentScreenWidth = Screen.width;
	    currentScreenHeight = Screen.height;
	    
	    

	    ForceAspect();
	    
    }

    public void ForceAspect()
    {
    	// This is the height a 16:9 rect needs at full screen width. If it fits, bars go above and
    	// below; otherwise the view is full height with bars at the sides. E.g. 1920x1200 gives h
    	// 1080 and a rect starting at y 60.
    	float h = Screen.width * 9.0f/16.0f;

    	

    	if(h < Screen.height)
    	{

    		camera.pixelRect = new Rect(0,Screen.height/2 - h/2, Screen.width,h);
    	}
    	else
    	{
    		float hw = Screen.height * 16f/9f;
    		camera.pixelRect = new Rect(Screen.width/2 - hw/2,0,hw, Screen.height);

    	}

    }


    void OnLevelWasLoaded()
    {
        target = GameObject.Find("Player").transform;
    }
    
    
    void FixedUpdate()
    {
    	if(target && !holdPosition)
    	{
			// Velocity starts at zero every step, so SmoothDamp carries no speed between frames.
			Vector3 currentVelocity = Vector3.zero;
			transform.position = Vector3.SmoothDamp(transform.position, ClampCameraPosition(target.position), ref currentVelocity, damp);
    	}
    }


	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Vector3 cameraAreaCenter = new Vector3(cameraArea.x + cameraArea.width/2, cameraArea.y + cameraArea.height/2,0);
		Vector3 cameraAreaSize = new Vector3 (cameraArea.width, cameraArea.height, 1);
		Gizmos.DrawWireCube(cameraAreaCenter, cameraAreaSize);
		
		Gizmos.color = Color.blue;

		Gizmos.DrawWireCube(new Vector3(transform.position.x, transform.position.y, 0),
			new Vector3(camera.aspect * camera.orthographicSize * 2, camera.orthographicSize * 2, 0.1f)
			);
	}

	public void HoldAtPosition(Vector2 position)
	{
		Vector3 p = transform.position;
		p.x = position.x;
		p.y = position.y;
		transform.position = p;
		holdPosition = true;
	}

	public Vector3 ClampCameraPosition(Vector3 targetPosition)
	{
		return ClampPositionForArea(targetPosition, cameraArea);
	}

    public Vector3 ClampPositionForArea(Vector3 targetPosition, Rect area)
    {
		Vector3 p = targetPosition;
		
		
		float mWorldHeight = camera.orthographicSize * 2;
        float mWorldWidth = camera.orthographicSize * camera.aspect * 2;

		// When the area is narrower than the view, the camera centres on it; otherwise its centre
		// is clamped half a view width in from each edge. E.g. orthographicSize 5 and aspect 16/9
		// give a half-width of about 8.9, so an area at x 0 and width 40 keeps x between 8.9 and
		// 31.1.
		if(area.width < mWorldWidth)
		{
			p.x = area.center.x;
		}
		else
		{
			p.x = Mathf.Clamp(p.x, area.x + (camera.orthographicSize * camera.aspect), area.x + area.width - (camera.orthographicSize * camera.aspect));
		}

		if(area.height < mWorldHeight)
		{
			p.y = area.center.y;
		}
		else
		{
			p.y = Mathf.Clamp(p.y, area.y + camera.orthographicSize, area.y + area.height - camera.orthographicSize);
		}
		


		
		// Depth stays at the camera's own value and is not taken from the target.
		p.z = transform.position.z;
		return p;

	}

	public void WarpToPosition(Vector3 targetPosition)
	{
		if(!holdPosition)
		{
			Debug.Log(gameObject.name + ": WarpToPosition");
			Vector3 destination = ClampCameraPosition(targetPosition);
			
			Debug.Log(destination);

			transform.position = destination;
		}
	}

	public void HardWarpToPosition(Vector3 targetPosition)
	{
		Debug.Log(gameObject.name + ": HardWarpToPosition");
		Vector3 destination = ClampCameraPosition(targetPosition);
		
		Debug.Log(destination);

		transform.position = destination;
	}

	public void WarpToTarget()
	{

		Debug.Log(gameObject.name + ": WarpToTarget");
		WarpToPosition(target.position);
	}
}
