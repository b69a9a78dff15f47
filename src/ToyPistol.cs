/*
 * On left click, when not paused and not cooling down, plays a shot sound and starts a 0.8-second
 * cooldown. Every object tagged People within 10 units of the player then gets BurpReaction with
 * the player passed in. The cooldown flag is cleared by a coroutine and again whenever the
 * component is enabled.
 */
using System.Collections;
using UnityEngine;

public class ToyPistol : MonoBehaviour
{
    GameObject player, gameScripts;
    public AudioClip toyShot;
    bool isShotTimer;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    private void OnEnable()
    {
        // Deactivating the object stops ToyShotTimer before it clears the flag. Resetting here
        // keeps the pistol from staying blocked afterward.
        isShotTimer = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && !gameScripts.GetComponent<Pause>().isPause && !isShotTimer)
        {
            isShotTimer = true;
            GetComponent<AudioSource>().PlayOneShot(toyShot, 1);
            StartCoroutine(ToyShotTimer());
            GameObject[] people = GameObject.FindGameObjectsWithTag("People");
            for (int i = 0; i < people.Length; i++)
            {
                // Distance is measured from the player, not from the pistol.
                if (Vector3.Distance(people[i].transform.position, player.transform.position) < 10)
                {
                    people[i].GetComponent<People>().BurpReaction(player);
                }
            }
        }
    }

    IEnumerator ToyShotTimer()
    {
        yield return new WaitForSeconds(0.8f);
        isShotTimer = false;
    }
}
