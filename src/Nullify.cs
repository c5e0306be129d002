/*
 * A MonoBehaviour whose Start and Update hooks run no code.
 */
using UnityEngine;

public class Nullify : MonoBehaviour {
    void Start() {
    }

    void Update() {
    }
}
