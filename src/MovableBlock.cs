/*
 * A block that can be pushed sideways in one-unit steps, rise into place when created, or sink and
 * shrink before being destroyed. Every animation uses one UTimer in FixedUpdate and lerps the
 * position from op to np by timer.u_clamped. When a motion ends, the justify flag makes
 * FixedUpdate snap x to the centre of its unit cell. ResetRoom, sent by Room.EnterRoom, removes
 * created blocks and returns placed ones to their start position.
 */
using UnityEngine;

public class MovableBlock : MonoBehaviour {
    
    public enum State {
        idle, moving,fadingIn,fadingOut
    }
    
    /// <summary>
    /// Shared by all states; Move, Create and DestroyBlock each reset it with their own duration.
    /// </summary>
    private UTimer timer;
    public bool shouldFizzle = false;
    
    public bool justify = true;
    
    public float pushTime = 0.2f;
    public float createTime = 0.4f;
    public float destroyTime = 0.4f;
    
    /// <summary>
    /// The maximum number of one-unit steps per push; a push stops earlier when CanMove fails.
    /// </summary>
    public int pushSpacesToMove = 3;
    
    private int currentSpace = 0;
    
    public State state;
    
    /// <summary>
    /// End and start points of the current motion, used by both the push and the fade lerps.
    /// </summary>
    private Vector3 np;
    private Vector3 op;
    
    private int moveDir;
    
    private float startFade = 0f;
    private float endFade = 1f;
    private float startScale = 0f;
    private float endScale = 1f;
    
    /// <summary>
    /// Captured in Start, so it is the block's scene position before any push.
    /// </summary>
    Vector3 resetPosition;
    
    /// <summary>
    /// True only for blocks spawned through Create; ResetRoom destroys these instead of moving them
    /// back.
    /// </summary>
    bool created = false;
    
    ParticleSystem _p;
    
	void Awake () {
        timer = new UTimer(1);
	}
	
	void Start () {
        resetPosition = transform.position;
    }
	
    /// <summary>
    /// A push is accepted only when the block is idle and almost still (squared speed under 0.1,
    /// about 0.32 units per second), and the first step is clear. dir multiplies Vector3.right, so
    /// 1 and -1 move one unit right or left per step. The return value tells whether the push
    /// started.
    /// </summary>
    public bool Move(int dir) {
        Debug.Log("move");
        if (state == State.idle && rigidbody.velocity.sqrMagnitude <0.1f) {
            moveDir = dir;
            if (CanMove(moveDir)) {
                currentSpace = 0;
                GetComponentInChildren<ParticleSystem>().Play();
                        
                StartMoveStep();
                return true;
            }
        }
        return false;
    }
    
    void StartMoveStep() {
        Debug.Log("StartMoveStep");
        op = transform.position;
        np = transform.position + Vector3.right*moveDir;
        // A step lasts pushTime/3; with the defaults of 0.2 and 3 spaces, each step takes about
        // 0.067 s and a full push 0.2 s. The block is made kinematic so the physics engine does
        // not fight MovePosition, and snapping is turned off until the push ends.
        timer.ResetWithDuration(pushTime/3);
        rigidbody.isKinematic = true;
        
        state = State.moving;
        justify = false;        
    }
    
    /// <summary>
    /// The block rises from 1.5 units below its current position to that position while its y scale
    /// grows from 0 to 1 over createTime.
    /// </summary>
    public void Create() {
        startFade = 0f;
        endFade = 1f;
        startScale = 0f;
        endScale = 1f;
        timer.ResetWithDuration(createTime);
        state = State.fadingIn;
        
        np = transform.position;
        op = transform.position + Vector3.down*1.5f;
        created = true;
        _p = GetComponentInChildren<ParticleSystem>();
        _p.Play();
    }
    
    /// <summary>
    /// The block sinks 1.5 units while its y scale shrinks to 0. The particle system is moved to
    /// the block's parent so it outlives the block, and it is destroyed one second after the fade.
    /// The block itself is removed 0.1 s after the fade ends, so the animation can finish first.
    /// </summary>
    public void DestroyBlock() {
        startFade = 1f;
        endFade = 0f;
        startScale = transform.localScale.y;
        endScale = 0f;
        timer.ResetWithDuration(destroyTime);
        state = State.fadingOut;
        
        op = transform.position;
        np = transform.position + Vector3.down*1.5f;
        
        _p = GetComponentInChildren<ParticleSystem>();
        if (_p != null) {
            _p.Play();
            _p.transform.parent = transform.parent;
            Destroy(_p.gameObject,destroyTime+1f);
        }

        Destroy(gameObject,destroyTime+0.1f);
    }
    
    /// <summary>
    /// Emits a burst of 30 particles, then starts the normal destroy animation.
    /// </summary>
    public void Fizzle() {
        Debug.Log("FIZZLE!!!");
        GetComponentInChildren<ParticleSystem>().Play();
        GetComponentInChildren<ParticleSystem>().Emit(30);
        DestroyBlock();
    }
    
    /// <summary>
    /// The space checked is offset two units along x in the push direction; the move is allowed
    /// when Check1x3Space returns false there.
    /// </summary>
    public bool CanMove(float direction) {
        return !GridManager.Instance.Check1x3Space(transform.position+Vector3.right*2*direction);
    }
    
    void FixedUpdate() {
        switch (state) {
            case State.moving:
                timer.Update(Time.fixedDeltaTime);
                rigidbody.MovePosition(Vector3.Lerp(op,np,timer.u_clamped));
                
                // At the end of each step the block is snapped onto np. It then either stops,
                // becoming non-kinematic with zero velocity and queuing a snap, or starts the next
                // step from there.
                if (timer.complete) {
                    rigidbody.MovePosition(np);
                    currentSpace ++;
                    if (currentSpace >= pushSpacesToMove || !CanMove(moveDir)) {
                        state = State.idle;
                        rigidbody.isKinematic = false;
                        rigidbody.velocity = Vector3.zero;
                        justify = true;
                        GetComponentInChildren<ParticleSystem>().Stop();
                    } else {
                        StartMoveStep();
                    }
                }
                break;
            case State.fadingIn:
            case State.fadingOut:
                timer.Update(Time.fixedDeltaTime);
                Vector3 a = transform.localScale;
                a.y = Mathf.Lerp(startScale,endScale,timer.u_clamped);
                transform.localScale = a;
                transform.position = Vector3.Lerp(op,np,timer.u_clamped);
                // While fading in, the block checks every physics step whether it must fizzle;
                // Fizzle switches the state to fadingOut, so the check stops after that.
                if (state == State.fadingIn && (shouldFizzle || GridManager.Instance.ShouldIFizzle(transform))) {
                    Fizzle();
                }
                if (timer.complete) {
                    state = State.idle;
                    justify = true;
                    if (_p != null) {
                        _p.Stop();
                    }
                }
                break;
        }
        
        // Snaps x to the centre of its unit cell: 3.97 becomes 3.5, and 4.0 becomes 4.5.
        if (justify) {
            Vector3 corrected = transform.position;
            corrected.x = Mathf.Floor(corrected.x)+0.5f;
            transform.position = corrected;
            justify = false;
        }
    }
    
    /// <summary>
    /// Created blocks are removed outright. Placed blocks return to their Start position and are
    /// snapped on the next FixedUpdate.
    /// </summary>
    public void ResetRoom() {
        if (created) {
            Destroy(gameObject);
            return;
        }
        
        Debug.Log("block reset");
        
        transform.position = resetPosition;
        justify = true;
        return;
    }
}
