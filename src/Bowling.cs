using UnityEngine;

/// <summary>
/// The bowling terminal: puts the pins back where they stood at the start, at rest.
/// </summary>
public class Bowling : MonoBehaviour {
    public GameObject[] pins;
    Vector3[] pinsPos;
    Quaternion[] pinsRot;

    void Start() {
        pinsPos = new Vector3[pins.Length];
        pinsRot = new Quaternion[pins.Length];
        for (int i = 0; i < pins.Length; i++) {
            pinsPos[i] = pins[i].transform.position;
            pinsRot[i] = pins[i].transform.rotation;
        }
    }

    public void PinsReset() {
        for (int i = 0; i < pins.Length; i++) {
            pins[i].transform.position = pinsPos[i];
            pins[i].transform.rotation = pinsRot[i];
            pins[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
            pins[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }
}
