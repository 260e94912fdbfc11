/*
 * Tests whether grid cells hold a block by casting a ray along −z through each cell's center
 * against gridLayer. The room overloads add the room's position to room-relative cells. Instance
 * is set in Awake, so it is null before then.
 */
using UnityEngine;

public class GridManager : MonoBehaviour
{
	
	
	private static GridManager _instance;
	
	
	public static GridManager Instance
	{
		get{ return _instance; }
	}
	
	public LayerMask gridLayer;
	
	private Vector3 DEBUG_O;
	private Vector3 DEBUG_DIR;

	private void Awake()
	{
		_instance = this;
	}
	public bool CheckSquare(float x, float y)
	{
		Debug.Log("checking: " + x + ", " + y);
		Debug.DrawRay(new Vector3(x + 0.5f, y + 0.5f, 5), new Vector3(0, 0, -10), Color.magenta, 30.0f);
		RaycastHit hit;
		
		// The ray starts at z = 5 and is 10 long, so it covers z from 5 to −5; cell (2, 3) tests
		// the point (2.5, 3.5).
		bool b = Physics.Raycast(new Ray(new Vector3(x + 0.5f, y + 0.5f, 5), new Vector3(0, 0, -1)), out hit, 10, gridLayer.value);
		
		if(b)
		{
			Debug.Log(hit.transform.gameObject.name);
		}
		
		return b;
		
	}
	
	public bool CheckSquare(float x, float y, Room currentRoom)
	{
		return CheckSquare(x + currentRoom.transform.position.x, y + currentRoom.transform.position.y);
	}
	
	public Vector3 GetMeA3x3Space(Vector3 playerPosition, Room currentRoom)
	{
		Vector3 temp = playerPosition - currentRoom.transform.position;
		
		float x = Mathf.Floor(temp.x);
		float y = Mathf.Floor(temp.y);
		
		// Player at room offset (2.7, 3.2) gives cell (2, 3) and position (2.5, 4.5), one cell
		// above the player's cell. A blocked side pushes the position one cell away; if both sides
		// are blocked, the shifts cancel.
		Vector3 pos = new Vector3(x + 0.5f, y + 1.5f, 0.0f);
		
		if(CheckSquare(x + 1, y, currentRoom))
		{
			Debug.Log("hitright");
			pos.x--;
		}
		if(CheckSquare(x - 1, y, currentRoom))
		{
			Debug.Log("hitleft");
			pos.x++;
		}
		
		return pos + currentRoom.transform.position;
	}
	
	public bool Check3x1Space(Vector3 center)
	{
		float x = Mathf.Floor(center.x);
		float y = Mathf.Floor(center.y);
		
		// True if any of the three cells in the row holds a block.
		return CheckSquare(x - 1, y) || CheckSquare(x, y) || CheckSquare(x + 1, y);
	}
	
	public bool Check1x3Space(Vector3 center)
	{
		
		Debug.Log("Checking: " + center);
		
		float x = Mathf.Floor(center.x);
		float y = Mathf.Floor(center.y);
		
		return CheckSquare(x, y + 1) || CheckSquare(x, y) || CheckSquare(x, y - 1);
	}
	
	/// <summary>
	/// Tests the three cells centered two rows above the block.
	/// </summary>
	public bool ShouldIFizzle(Transform blockTransform)
	{		
		//see if there are blocks in the row two above
		return Check3x1Space(blockTransform.position + Vector3.up * 2);
	}
}
