/*
 * Waits, while its state is active, for Space or Return and then sends the intro state machine to
 * one of four states, chosen by the save state stored in PlayerPrefs.
 */
using UnityEngine;

public class ContinueGameAction : StateComponent {
    public StateMachine introMachine;
    
    public GameObject introState;
    public GameObject level1CompleteState;
    public GameObject level2CompleteState;
    public GameObject level3CompleteState;
    
    bool _keyPressed;
    
    /// <summary>
    /// Key presses are latched here in Update rather than read in UpdateState, because the runner
    /// may tick the machine from FixedUpdate, where a one-frame GetKeyDown can be missed.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
            _keyPressed = true;
        }
    }
    
    public override void EnterState (GameObject target, StateMachine machine, object data) {
        // Clears the latch so a press made before this state became active does not trigger an
        // immediate jump.
        _keyPressed = false;
    }
    
    public override void UpdateState (GameObject target, StateMachine machine, float delta) {
        if (_keyPressed) {
            // PlayerPrefs.GetInt returns 0 when the key was never saved, and that 0 is cast
            // straight to the enum; a value matching none of the four branches below leaves the
            // machine unchanged.
            SaveGameAction.SaveState s = (SaveGameAction.SaveState)PlayerPrefs.GetInt("SaveState");
            if (s == SaveGameAction.SaveState.Intro) {
                introMachine.SetState(introState);
            } else if (s == SaveGameAction.SaveState.Level1Complete) {
                introMachine.SetState(level1CompleteState);
            } else if (s == SaveGameAction.SaveState.Level2Complete) {
                introMachine.SetState(level2CompleteState);
            } else if (s == SaveGameAction.SaveState.Level3Complete) {
                introMachine.SetState(level3CompleteState);
            }
        }
    }
}
