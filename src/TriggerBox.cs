/*
 * EnemyDamage sweeps a radius-1 sphere a short way from this object across all layers. It acts on
 * each hit collider that has a Rigidbody and lies outside this object's own hierarchy. HitBox
 * colliders on a People root and Player colliders take damage, every such body gets a knock-back
 * impulse plus spin, and only the first one plays a punch sound.
 */
using UnityEngine;

public class TriggerBox : MonoBehaviour
{
    private GameObject gameScripts;

    public AudioClip[] punches;
    bool isPunch;

    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void Update()
    {
        
    }

    public void EnemyDamage(Vector3 direction)
    {
        int layerMask = 0;
        // Inverting 0 sets every bit, making a mask that includes all layers.
        layerMask = ~layerMask;
        // The cast direction passed here is this object's position vector, and the sweep is only
        // 0.1 units long.
        RaycastHit[] object_hit = Physics.SphereCastAll(transform.position, 1, transform.position, 0.1f, layerMask);

        for (int i = 0; i < object_hit.Length; i++)
        {
            // Comparing transform roots skips colliders belonging to the same hierarchy as this
            // object.
            if (object_hit[i].collider.GetComponent<Rigidbody>() && object_hit[i].collider.transform.root != gameObject.transform.root)
            {
                if (object_hit[i].collider.tag == "HitBox" && object_hit[i].collider.transform.root.GetComponent<People>())
                {
                    object_hit[i].collider.transform.root.GetComponent<People>().HitMe(6, false, true, gameObject);
                }
                if (object_hit[i].collider.tag == "Player")
                {
                    // Player damage is a fixed 20, pushed along this object's forward rather than
                    // the given direction.
                    gameScripts.GetComponent<PlayerParams>().Damage(20f, transform.forward);
                }
                // The direction's Y is lowered by 0.5 before scaling by 10. For example, direction
                // (1, 0, 0) gives an impulse of (10, -5, 0).
                object_hit[i].collider.GetComponent<Rigidbody>().AddForce(new Vector3(direction.x, direction.y - 0.5f, direction.z) * 10, ForceMode.Impulse);
                object_hit[i].collider.GetComponent<Rigidbody>().AddTorque(5f, 4f, 3f, ForceMode.Impulse);
                // isPunch allows one punch sound per call and is cleared after the loop.
                if (!isPunch)
                {
                    isPunch = true;
                    GetComponent<AudioSource>().PlayOneShot(punches[Random.Range(0, punches.Length)], 2.5f);
                }
            }
        }
        isPunch = false;
    }
}
