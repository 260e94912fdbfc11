/*
 * DoEmit stores a count and emits that many particles on the next Update; several calls before
 * then give a single burst with the last count.
 */
using UnityEngine;

public class ParticleEmitController : MonoBehaviour {
    bool _emitOnUpdate = false;
    int _numToEmit = 40;
    
    
    void Update() {
        if (_emitOnUpdate) {
            _emitOnUpdate = false;
            particleSystem.Emit(_numToEmit);
        }
    }
    
    public void DoEmit(int num) {
        _numToEmit = num;
        _emitOnUpdate = true;
    }
}
