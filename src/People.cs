using UnityEngine;

/// <summary>
/// Root of a character tagged "People" (peopleType 3 is a cop): takes the damage its hit boxes
/// pass on and is left as a ragdoll at 0 health. Once hurt by the player, or called as a cop, it
/// walks to the player and punches once a second through the TriggerBox of its fist.
/// </summary>
public class People : MonoBehaviour {
    GameObject gameScripts;
    GameObject player;
    public int peopleType;
    public float health = 100;
    public TriggerBox triggerBox;
    bool isDead;
    bool isToPlayer;
    float punchTimer;

    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update() {
        if (isToPlayer && !isDead && !gameScripts.GetComponent<Pause>().isPause) {
            BurpReaction(player);
            Vector3 target = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
            if (Vector3.Distance(transform.position, target) > 1.5f) {
                transform.position = Vector3.MoveTowards(transform.position, target, 2 * Time.deltaTime);
            } else {
                punchTimer -= Time.deltaTime;
                if (punchTimer <= 0) {
                    punchTimer = 1;
                    triggerBox.EnemyDamage(transform.forward);
                }
            }
        }
    }

    /// <summary>
    /// isKnock is true for a knock from a body or a punch. A hit from the player raises the wanted
    /// level, by 10 for a gun and 1 otherwise, and sends this person after the player.
    /// </summary>
    public void HitMe(float hitPower, bool isGun, bool isKnock, GameObject hitObject) {
        if (!isDead) {
            health -= hitPower;
            if (hitObject == player) {
                gameScripts.GetComponent<PlayerParams>().WantedUp(isGun ? 10 : 1);
                isToPlayer = true;
            }
            if (health <= 0) {
                isDead = true;
                GetComponent<Animator>().enabled = false;
                foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
                    body.isKinematic = false;
                }
            }
        }
    }

    public bool GetIsDead() {
        return isDead;
    }

    public void CopToMe() {
        isToPlayer = true;
    }

    /// <summary>
    /// Turns about the up axis to face the player.
    /// </summary>
    public void BurpReaction(GameObject player) {
        if (!isDead) {
            transform.rotation = Quaternion.LookRotation(new Vector3(player.transform.position.x - transform.position.x, 0, player.transform.position.z - transform.position.z));
        }
    }
}
