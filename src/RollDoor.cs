/*
 * Slides this object between its starting local position and a point zOffset along its local up
 * axis, at 0.4 units per second. The isClosed flag picks which end it moves toward, and other
 * scripts flip that flag through the public methods.
 */
using UnityEngine;

public class RollDoor : MonoBehaviour
{
    private Vector3 startPos;
    private Vector3 endPos;
    public float zOffset;

    bool isClosed = true;

    void Start()
    {
        startPos = transform.localPosition;
        // Rotating Vector3.up by localRotation puts the offset in parent space, so a negative
        // zOffset moves the other way.
        endPos = startPos + transform.localRotation * Vector3.up * zOffset;
    }

    void Update()
    {
        if (!isClosed)
        {
            // MoveTowards caps each step, so the door stops exactly at either end without
            // overshooting.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPos, Time.deltaTime * 0.4f);
        }
        else
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, startPos, Time.deltaTime * 0.4f);
        }
    }

    public void DoorState()
    {
        isClosed = !isClosed;
    }

    public void OpenDoor()
    {
        isClosed = false;
    }

    public void CloseDoor()
    {
        isClosed = true;
    }
}
