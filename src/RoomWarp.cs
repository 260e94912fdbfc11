/*
 * A trigger that moves objects with a listed tag to a linked warp, jumpTo, in another room. While
 * such an object overlaps it and its motor direction fits, the warp either runs DoWarp at once or
 * hands off to a RoomTransition. In both paths CalcOffset first sets nextPosition, where the
 * object will land. Start finds the owning Room, trying the parent and then each ancestor, and
 * always adds the Player tag to the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomWarp : MonoBehaviour {
    public Room room;
    public bool doTransition;
    public GameObject player;
    
    public Vector3 nextPosition;
    
    public RoomWarp jumpTo;
    public Vector2 direction = new Vector2 (1,0);
    
    public List<string> tagsToWarp;
    
    public Vector3 translate = Vector3.zero;
    
    public RoomTransition transition;
    
    public bool exitEnabled = true;
    
    void Start() {
        if (room == null) {
            room = transform.parent.GetComponent<Room>();
        }
        // Runs only when the parent has no Room; it walks up from this object until a Room is
        // found or the root is passed.
        for (Transform t = transform; t != null && room == null; t = t.parent) {
            room = t.GetComponent<Room>();
        }
        if (tagsToWarp == null) {
            tagsToWarp = new List<string>();
        }
        if (!tagsToWarp.Contains("Player")) {
            tagsToWarp.Add("Player");
        }
    }
    
    void OnTriggerStay(Collider collider) {
        if (exitEnabled && tagsToWarp.Contains(collider.gameObject.tag)) {
            // Fires when either component of the motor's direction equals this warp's direction,
            // or when direction is zero, which accepts any direction. OnTriggerStay can run on
            // every physics step while the object overlaps.
            if (collider.GetComponent<EntityMotor>().direction.x == direction.x || collider.GetComponent<EntityMotor>().direction.y == direction.y || direction == Vector2.zero) {
                player = collider.gameObject;
                if (!doTransition) {
                    DoWarp();
                } else {
                    DoTransitionOut();
                }
            }
        }
    }
    
    public void DoTransitionOut() {
        // The offset is computed before the handoff because transitions read this warp's
        // nextPosition. With no transition assigned, GameManager's default is used.
        CalcOffset();
        
        if (transition == null) { // using default transition
            GameManager.Instance.defaultTransition.StartTransition(this,jumpTo);
        } else {
            transition.StartTransition(this,jumpTo);
        }
        
    }
    
    public void DoTransitionIn() {
        Camera.main.GetComponent<CameraTransitioner>().StartTransitionIn();
    }
    
    public virtual void CalcOffset() {
        Debug.Log("CALCULATING OFFSET");
        // Keeps the player's offset from this warp, moved to jumpTo and shifted by translate. A
        // warp at (10,0), a player at (10.4,1) and jumpTo at (50,0) give (50.4,1).
        nextPosition = jumpTo.transform.position+(player.transform.position-transform.position) + translate;
    }
    
    public void DoWarp() {
        // figure out where player jumps to if not doing transition out
        // (if we're doing transition out, we calculated in DoTransitionOut already
        if (!doTransition) {
            CalcOffset();
        }
        
        
        // Same order as RoomTransition.StartTransition, but with this warp's room and
        // nextPosition.
        room.ExitRoom(jumpTo.room);
            
            // MOVE PLAYER TO COORDINATES
        player.transform.position = (nextPosition);
            
        player.GetComponent<DontGoThroughThings>().Reset();
        player.GetComponent<EntityMotor>().ClearGrounds();
            
        jumpTo.room.EnterRoom(room);
        
        Camera.main.GetComponent<CameraFollow>().cameraArea = jumpTo.room.cameraArea;
        Camera.main.GetComponent<CameraFollow>().WarpToPosition(player.transform.position);
    }
    
    void OnDrawGizmos() {
        Gizmos.color = Color.magenta;
        if (jumpTo != null) {
            Gizmos.DrawLine(transform.position,jumpTo.transform.position);
        }
        
        
        // draw cube
        Matrix4x4 oldmatrix = Gizmos.matrix;
        // Drawing a unit cube under the local matrix shows the warp's scaled, rotated volume; the
        // old matrix is restored so later gizmos are unaffected.
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(1,1,1));
        Gizmos.matrix = oldmatrix;
    }
}
