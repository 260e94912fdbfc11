/*
 * Applies one camera command, chosen by the control field, each time its state is entered. It
 * toggles or warps the CameraFollow on the camera object, or fades through a CameraFader found on
 * that object or one of its children.
 */
using UnityEngine;

public class ControlCameraAction : StateComponent {
    public GameObject cameraObj;
    
    public Control control;
    public enum Control {
        AssumeControl, RelinquishControl, InstantJustify, FadeOut, FadeIn
    }
    
    public Vector3 targetPosition;
    public float targetTime;
    
    public override void EnterState (GameObject target, StateMachine machine, object data) {
        // With no camera assigned, the main camera is looked up once and cached in the field, so
        // later entries reuse it.
        if (cameraObj == null) {
            cameraObj = Camera.main.gameObject;
        }
        
        if (control == Control.AssumeControl) {
            cameraObj.GetComponent<CameraFollow>().holdPosition = true;
        } else if (control == Control.RelinquishControl) {
            cameraObj.GetComponent<CameraFollow>().holdPosition = false;
        } else if (control == Control.InstantJustify) {
            // Only InstantJustify uses targetPosition, and only FadeOut and FadeIn use targetTime.
            cameraObj.GetComponent<CameraFollow>().HardWarpToPosition(targetPosition);
        } else if (control == Control.FadeOut) {
            cameraObj.GetComponentInChildren<CameraFader>().FadeOut(1f,targetTime);
        } else if (control == Control.FadeIn) {
            cameraObj.GetComponentInChildren<CameraFader>().FadeIn(targetTime);
        }
    }
}
