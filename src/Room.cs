/*
 * A room whose children are kept inactive until the player enters it. Start builds the camera
 * bounds from gridSquares, records where its movable blocks sit, deactivates its children, and
 * enters the room one frame later if it is marked firstRoom. EnterRoom and ExitRoom are called by
 * warps and transitions to switch the children on or off, rebuild blocks, and pass the other room
 * to each object in objectsToNotify.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Room : MonoBehaviour {
    
    public bool firstRoom = false;
    public GameObject roomCamera;
    public Vector2 gridSquares;
    
    private Rect _cameraArea;
    
    public GameObject movableBlockType;
    
    private Vector3[] blockPositions;
    
    public List<GameObject> objectsToNotify;
	
	public IEnumerator Start () {
        // Each grid square spans 64 by 36 units, and the rect is centred on the room. gridSquares
        // (2,1) at (0,0) gives x -64, y -18, w 128, h 36.
        float w = gridSquares.x*64;
        float h = gridSquares.y*36;
        
        float x = transform.position.x-w/2;
        float y = transform.position.y-h/2;
        
        _cameraArea = new Rect (x,y,w,h);
        
        MovableBlock[] blocks = GetComponentsInChildren<MovableBlock>();
        // Start positions are taken once, before any block moves, and ResetBlocks rebuilds from
        // them.
        blockPositions = new Vector3[blocks.Length];
        for (int i=0; i < blocks.Length; i ++) {
            blockPositions[i] = blocks[i].transform.position;
        }
        
        DeactivateChildren();
        
        // wait a frame so other managers are ready before the first room is entered
        yield return null;
        
        if (firstRoom) {
            Debug.Log("FirstRoom: " + name);
            EnterRoom(this);
            Camera.main.GetComponent<CameraFollow>().cameraArea = cameraArea;
        }
    }
    
    public void ResetBlocks() {
        // Every current block, including created ones, is replaced by a fresh movableBlockType
        // instance at each recorded position, parented to this room.
        MovableBlock[] blocks = GetComponentsInChildren<MovableBlock>();
        for (int i=0; i < blocks.Length; i ++) {
            Destroy(blocks[i].gameObject);
        }
        
        for (int i=0; i<blockPositions.Length; i ++) {
            GameObject newBlock = (GameObject)Instantiate(movableBlockType,blockPositions[i],Quaternion.identity);
            newBlock.transform.parent = transform;
        }
    }
    
    public void EnterRoom(Room fromRoom) {
        // Children are switched on before the ResetRoom broadcast and the block rebuild, and the
        // player's currentRoom is set to this room.
        ActivateChildren();
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().currentRoom = this;
        BroadcastMessage("ResetRoom",SendMessageOptions.DontRequireReceiver);
        ResetBlocks();
        
        for (int i = 0; i < objectsToNotify.Count; i ++) {
            // DontRequireReceiver lets notified objects have no handler; each receives the room
            // the player came from.
            objectsToNotify[i].SendMessage("HandleEnterRoom",fromRoom,SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void ExitRoom(Room toRoom) {
        DeactivateChildren();
        for (int i = 0; i < objectsToNotify.Count; i ++) {
            objectsToNotify[i].SendMessage("HandleExitRoom",toRoom,SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void ActivateChildren() {
        RActivateChildren(transform);
    }
    
    public void DeactivateChildren() {
        RDeactivateChildren(transform);
    }
    
    /// <summary>
    /// A parent is activated before its children are visited.
    /// </summary>
    private void RActivateChildren(Transform t) {
        foreach (Transform child in t) {
            child.gameObject.active = true;
        
            RActivateChildren(child);
        }
    }
    
    /// <summary>
    /// Children are deactivated depth-first before their parent.
    /// </summary>
    private void RDeactivateChildren(Transform t) {
        foreach (Transform child in t) {
            RDeactivateChildren(child);
        
            child.gameObject.active = false;
        }
    }
    
    
    
    /// <summary>
    /// Only valid after Start has run, since the rect is built there.
    /// </summary>
    public Rect cameraArea {
        get {
            return _cameraArea;
        }
    }
}
