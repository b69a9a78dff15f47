using UnityEngine;

/// <summary>
/// Turns about its up axis to openAngle from its start rotation, or back, at 90 degrees per
/// second. A locked door stays shut.
/// </summary>
public class Door : MonoBehaviour {
    public float openAngle = 90;
    Quaternion startRot;
    float angle;
    bool isOpen;
    bool isLocked;

    void Start() {
        startRot = transform.localRotation;
    }

    void Update() {
        angle = Mathf.MoveTowards(angle, isOpen ? openAngle : 0, 90 * Time.deltaTime);
        transform.localRotation = startRot * Quaternion.Euler(0, angle, 0);
    }

    public void DoorState() {
        if (!isLocked) {
            isOpen = !isOpen;
        }
    }

    public void LockDoor() {
        isOpen = false;
        isLocked = true;
    }

    public void UnlockDoor() {
        isLocked = false;
    }
}
