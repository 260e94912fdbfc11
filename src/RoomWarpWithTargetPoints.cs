/*
 * Replaces the offset rule with two fixed points relative to this warp, picked by the player's
 * horizontal direction, where 0 counts as right; the gizmo draws both points.
 */
using UnityEngine;

public class RoomWarpWithTargetPoints : RoomWarp {
    public Vector3 leftTargetPoint;
    public Vector3 rightTargetPoint;
    
    public override void CalcOffset() {
        if (player.GetComponent<EntityMotor>().direction.x >= 0) {
            nextPosition = transform.position+rightTargetPoint;
        } else {
            nextPosition = transform.position+leftTargetPoint;
        }
    }
    
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position,transform.position+leftTargetPoint);
        Gizmos.DrawLine(transform.position,transform.position+rightTargetPoint);
    }
}
