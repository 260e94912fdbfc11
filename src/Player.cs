/*
 * Sets up the player's start and room, and tracks jumping and falling each frame. Awake takes a
 * one-time restart position from the static fields, and the position it ends with is where the P
 * key later puts the player back. Start marks a room as firstRoom, either the nearest Room-tagged
 * object or the one named in startRoom; Room.Start reads that flag after its one-frame wait.
 * Update applies changes to jumpLevel and measures how far the player falls after leaving the
 * ground.
 */
using UnityEngine;

[RequireComponent (typeof(EntityMotor))]
public class Player : MonoBehaviour {
    public GameObject flame;
    
    public Vector3 startPosition;
    
    public int jumpLevel;
    
    public float[] jumpStartLevels;
    public float[] jumpHangLevels;
    private int oldJumpLevel;
    
    private bool checkForFall = false;
    
    /// <summary>
    /// These statics survive scene loads; useRestart is cleared after Awake reads it, so the
    /// restart position is applied only once.
    /// </summary>
    static public Vector3 restartPosition = Vector3.zero;
    static public bool useRestart = false;
    static public string startRoom = string.Empty;
    
    public string roomTransition;
    public Vector3 normalizedOffset;
    
    public Room currentRoom;
    
    public float crushBounce = 20f;
	
    void Awake() {
        Debug.Log("Player::Awake");
        if (useRestart) {
            transform.position = restartPosition;
            useRestart = false;
            Debug.Log("Player::Awake: useRestart");
        }
        startPosition = transform.position;
        // Seeding oldJumpLevel with the current level means Update calls SetJumpLevel only for
        // later changes.
        oldJumpLevel = jumpLevel;
    }
    
    void Start() {
        if (startRoom == string.Empty) {
            // find out what room we're in
            GameObject[] rooms = GameObject.FindGameObjectsWithTag("Room");
            if (rooms.Length > 0) {
                GameObject closest = rooms[0];
                // Nearest is measured between transform positions, starting from the first room
                // and keeping any strictly closer one.
                float closestDist = Vector3.Distance(transform.position,rooms[0].transform.position);
                for (int i=1; i < rooms.Length; i ++) {
                    float compareDist = Vector3.Distance(transform.position,rooms[i].transform.position);
                    if (compareDist < closestDist) {
                        closestDist = compareDist;
                        closest = rooms[i];
                    }
                }
                closest.GetComponent<Room>().firstRoom = true;
                currentRoom = closest.GetComponent<Room>();
            }
        } else {
            // find the right room
            GameObject r = GameObject.Find(startRoom);
            // In this branch currentRoom is not set here; Room.EnterRoom sets it when the first
            // room is entered.
            r.GetComponent<Room>().firstRoom = true;
        }
    }
    
    void HandleTransition() {
        Input.ResetInputAxes();
    }
    
    public void SetJumpLevel(int newJumpLevel) {
        jumpLevel = newJumpLevel;
        // jumpLevel indexes jumpStartLevels directly, so a level outside the array throws an
        // IndexOutOfRangeException.
        GetComponent<EntityMotor>().jumpStartImpulse = jumpStartLevels[jumpLevel];
    }
    
    public float localMax = -10000f;
    
	// Update is called once per frame
	void Update () {
        // check to see if we changed jump levels
        if (jumpLevel != oldJumpLevel) {
            SetJumpLevel(jumpLevel);
            
            oldJumpLevel = jumpLevel;
        }
        
        // deal with input
        EntityMotor motor = GetComponent<EntityMotor>();
        
        // reset if we press p;
        if (Input.GetKeyDown(KeyCode.P)) {
            Reset();
        }
        
        // While the player is airborne, localMax tracks the highest y reached; localMax starts at
        // -10000, so the first airborne frame replaces it. On the first grounded frame after that,
        // the fall is the peak minus the current height: a peak of 12 and a landing at 4 give 8.
        // localMax then restarts at the landing height.
        if (!motor.grounded) { // check to see if we're at our local max
            if (transform.position.y > localMax ) localMax = transform.position.y;
            checkForFall = true;
        } else if (checkForFall) { // land!
            checkForFall = false;
            
            float fallDistance = localMax - transform.position.y;
            
            localMax = transform.position.y;
        }
    }
    
    void HandleCrush(GameObject crushed) {
    }
    
    /// <summary>
    /// Returns the player to the position recorded in Awake, which is the restart position when one
    /// was used.
    /// </summary>
    void Reset() {
        transform.position = startPosition;
    }
}
