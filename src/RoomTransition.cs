/*
 * The default, immediate room change: the old room exits, the player is placed at the warp's
 * computed position and has its collision and ground state cleared, and the new room enters. The
 * camera gets the new room's bounds before it warps to the player, so the warp uses the new
 * bounds.
 */
using UnityEngine;

public class RoomTransition : MonoBehaviour {
	public virtual void StartTransition(RoomWarp startWarp, RoomWarp finishWarp) {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        startWarp.room.ExitRoom(finishWarp.room);
            
            // MOVE PLAYER TO COORDINATES
        player.transform.position = (startWarp.nextPosition);
            
        player.GetComponent<DontGoThroughThings>().Reset();
        player.GetComponent<EntityMotor>().ClearGrounds();
            
        finishWarp.room.EnterRoom(startWarp.room);
        
        Camera.main.GetComponent<CameraFollow>().cameraArea = finishWarp.room.cameraArea;
        Camera.main.GetComponent<CameraFollow>().WarpToPosition(player.transform.position);
    }
}
