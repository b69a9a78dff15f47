using System.Collections.Generic;
using UnityEngine;

public class RollDoorTrigger : MonoBehaviour
{
    public GameObject[] rollDoors;
    /// <summary>
    /// Holds the Rigidbody objects currently inside. The doors close only when this list empties.
    /// </summary>
    public List<GameObject> trigObjects = new List<GameObject>();

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // Only bodies with a Rigidbody open the doors. An object is listed once for each of its
        // colliders inside, so it counts as gone only when the last one leaves.
        if (other.gameObject.GetComponent<Rigidbody>())
        {
            trigObjects.Add(other.gameObject);

            for (int i = 0; i < rollDoors.Length; i++)
            {
                rollDoors[i].GetComponent<RollDoor>().OpenDoor();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (trigObjects.Contains(other.gameObject))
        {
            trigObjects.Remove(other.gameObject);
        }

        // An untracked object leaving still runs this empty check.
        if (trigObjects.Count == 0)
        {
            for (int i = 0; i < rollDoors.Length; i++)
            {
                rollDoors[i].GetComponent<RollDoor>().CloseDoor();
            }
        }
    }
}
