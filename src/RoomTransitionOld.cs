/*
 * Moves the player between scenes through trigger volumes. On entering one, it stores the
 * destination trigger's name and the player's offset divided by this trigger's scale, then loads
 * the scene. After the load, the trigger whose name matches places the player at that normalized
 * offset times its own scale, and sets entering so the player is not sent straight back until they
 * leave it. For example, an offset of 1 in a trigger 4 wide becomes 0.25, and 2 units in a trigger
 * 8 wide.
 */
using UnityEngine;

public class RoomTransitionOld : MonoBehaviour {
    public bool entering = false;
    
    public string exitToRoom;
    public string exitToArea;
    
    public bool exitEnabled = true;
	
    void OnLevelWasLoaded(int level) {
        Debug.Log(name + "::loadLevel");
        GameObject p = GameObject.Find("Player");
        if (p.GetComponent<Player>().roomTransition == name) {
            Debug.Log(name + "::foundPlayer");
            entering = true;
            p.transform.position = Vector3.Scale(p.GetComponent<Player>().normalizedOffset,transform.localScale) + transform.position;
            p.GetComponent<DontGoThroughThings>().Reset();
        }
    }
    
    void OnTriggerExit(Collider collider) {
        if (collider.gameObject.tag == "Player") {
            entering = false;
        }
    }
    
    void OnTriggerEnter(Collider collider) {
        // entering blocks the exit while the player is still inside the trigger it arrived
        // through.
        if (exitEnabled && collider.gameObject.tag == "Player" && !entering) {
            Player p = collider.gameObject.GetComponent<Player>();
            
            // update player starting room
            p.roomTransition = exitToArea;
            Vector3 offset = collider.transform.position-transform.position;
            p.normalizedOffset = new Vector3(offset.x/transform.localScale.x,offset.y/transform.localScale.y,offset.z/transform.localScale.z);
            Application.LoadLevel(exitToRoom);

        }
    }
}
