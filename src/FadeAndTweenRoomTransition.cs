/*
 * Runs a room change as a timed sequence Idle, FadeOut, Wait1, Tween, Wait2, FadeIn and back to
 * Idle. StartTransition pauses the game and begins the fade, and Update advances one phase each
 * time its duration passes. All timing uses Time.realtimeSinceStartup, so it does not depend on
 * Time.timeScale. The rooms are swapped and the player and camera are warped during Wait2's exit,
 * while the screen is faded. The final phase unpauses the game and restores the player's depth and
 * render queue.
 */
using UnityEngine;

public class FadeAndTweenRoomTransition : RoomTransition {
    public float fadeOutTime = 0.5f;
    public float wait1Time = 0f;
    public float tweenTime = 0.5f;
    public float wait2Time = 0f;
    public float fadeinTime = 0.5f;
    
    /// <summary>
    /// Public so other code can see whether a transition is running; Update does nothing while it
    /// is Idle.
    /// </summary>
    public State state = State.Idle;
    Vector3 _targetPosition;
    
    Room _startRoom;
    Room _finishRoom;
    
    float _startTime;
    
    GameObject _player;
    
    // Tweening params
    Vector3 _startPosition;
    Vector3 _finishPosition;
    
    public enum State {
        Idle, FadeOut, Wait1, Tween, Wait2, FadeIn
    }
    
    public override void StartTransition(RoomWarp startWarp, RoomWarp finishWarp) {
        Debug.Log("StartTransition");
        GameManager.Instance.PauseGame();
        
        _player = GameObject.FindGameObjectWithTag("Player");
        
        Vector3 pos = _player.transform.position;
        // The player is moved to z -9 and its render queue is raised for the whole transition; the
        // end of FadeIn sets them back to z 0 and queue 3000.
        pos.z = -9f;
        _player.transform.position = pos;
        
        _player.renderer.material.renderQueue = 6003;
        
        // nextPosition has already been computed by the warp's CalcOffset, which
        // RoomWarp.DoTransitionOut calls before it starts the transition.
        _targetPosition = startWarp.nextPosition;
        _targetPosition.z = -9f;

        _startRoom = startWarp.room;
        _finishRoom = finishWarp.room;
        
        _startTime = Time.realtimeSinceStartup;
        
        state = State.FadeOut;
        Camera.main.GetComponent<CameraTransitioner>().fader.FadeOut();
    }
    
    void Update() {
        if (state == State.FadeOut) {
            // Each phase measures time from _startTime, which is reset at every phase change.
            float dt = Time.realtimeSinceStartup - _startTime;
            if (dt > fadeOutTime) {
                state = State.Wait1;
                _startTime = Time.realtimeSinceStartup;
            }
        } else if (state == State.Wait1) {
            float dt = Time.realtimeSinceStartup - _startTime;
            if (dt > wait1Time) {
                state = State.Tween;
                _startTime = Time.realtimeSinceStartup;
                
                // The camera area is switched to the destination room first, so
                // ClampCameraPosition below clamps against the new room's bounds.
                Camera.main.GetComponent<CameraFollow>().cameraArea = _finishRoom.cameraArea;
                
                _startPosition = _player.transform.position;
                
                
                // The end point is the current camera position plus the offset of the target from
                // its clamped camera position. For example, with the camera at (10,5) and the
                // target (40,5) clamped to (32,5), the offset is (8,0) and the player tweens to
                // (18,5).
                _finishPosition = Camera.main.transform.position + _targetPosition - Camera.main.GetComponent<CameraFollow>().ClampCameraPosition(_targetPosition);
                _finishPosition.z = -9f;
                
            }
        } else if (state == State.Tween) {
            float dt = Time.realtimeSinceStartup - _startTime;
            // The phase ends on the first frame where u passes 1; clamping it there makes that
            // frame's lerp land exactly on _finishPosition.
            float u = dt / tweenTime;
            if (u > 1f) {
                u = 1f;
                state = State.Wait2;
                _startTime = Time.realtimeSinceStartup;
            }
            
            _player.transform.position = Vector3.Lerp(_startPosition,_finishPosition,u);
            
        } else if (state == State.Wait2) {
            float dt = Time.realtimeSinceStartup - _startTime;
            if (dt > wait2Time) {
                state = State.FadeIn;
                Camera.main.GetComponent<CameraTransitioner>().fader.FadeIn();
                _startTime = Time.realtimeSinceStartup;
                
                // Order matters here: the old room deactivates its children, the player is placed
                // at the target, the camera warps there, and only then does the new room activate
                // and reset its contents and record itself as the player's current room.
                _startRoom.ExitRoom(_finishRoom);
            
                // MOVE PLAYER TO COORDINATES
                _player.transform.position = (_targetPosition);
            
                Camera.main.GetComponent<CameraFollow>().WarpToPosition(_targetPosition);
                
                _finishRoom.EnterRoom(_startRoom);
            }   
        } else if (state == State.FadeIn) {
            float dt = Time.realtimeSinceStartup - _startTime;
            if (dt > fadeinTime) {
                GameManager.Instance.UnpauseGame();
                
                // Puts the player back at depth 0 after being held at -9 for the transition.
                Vector3 pos = _player.transform.position;
                pos.z = 0f;
                _player.transform.position = pos;
                
                
                // Clears collision and ground state gathered before the warp, so the player's
                // motor does not act on contacts from the previous room.
                _player.GetComponent<DontGoThroughThings>().Reset();
                _player.GetComponent<EntityMotor>().grounds.Clear();
                
                _player.renderer.material.renderQueue = 3000;
                
                state = State.Idle;
            }
        }
            
    }
}
