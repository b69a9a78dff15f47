/*
 * Marks one body part of a character. Hits on it are scaled by hitBoxFactor and passed to the
 * People component on the hierarchy root, and fast rigidbodies from other hierarchies count as
 * impacts.
 */
using UnityEngine;

public class HitBox : MonoBehaviour
{
    GameObject people;
    public float hitBoxFactor = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        people = transform.root.gameObject;

        if (GetComponent<CharacterJoint>()) GetComponent<CharacterJoint>().enableProjection = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LateUpdate()
    {
    }

    public void HitMe(float hitPower, bool isGun, GameObject hitObject)
    {
        // With hitBoxFactor 2, a hit of 10 reaches People as 20.
        people.GetComponent<People>().HitMe(hitPower * hitBoxFactor, isGun, false, hitObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.GetComponent<Rigidbody>())
        {
            if (collision.gameObject.transform.root != this.gameObject.transform.root)
            {
                // Bodies slower than 3 units per second are ignored, and faster ones deal a fixed
                // 1.0.
                if (collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude > 3) people.GetComponent<People>().HitMe(1.0f, false, true, null);
            }
        }
    }
}
