/*
 * Reacts to the player crossing a house trigger volume. Entering lowers the day ambience and
 * reports to PlayerParams. Leaving reports back and, once PlayerParams says the player is outside,
 * restores the volume and plays a voice line after a random 1 to 3 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HouseTrigger : MonoBehaviour
{
    GameObject gameScripts;
    public AudioSource dayAudio;
    public AudioClip watADay;

    bool isVoiceTimer;

    // Start is called before the first frame update
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            dayAudio.volume = 0.1f;
            gameScripts.GetComponent<PlayerParams>().UpdateHouseTriggers(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameScripts.GetComponent<PlayerParams>().UpdateHouseTriggers(false);

            if (!gameScripts.GetComponent<PlayerParams>().GetInHouse())
            {
                dayAudio.volume = 0.3f;

                // isVoiceTimer stays set until 50 seconds after the clip, so exits within that
                // window play nothing.
                if (!isVoiceTimer)
                {
                    isVoiceTimer = true;
                    StartCoroutine(VoiceTimer());
                }
            }
        }
    }

    IEnumerator VoiceTimer()
    {
        yield return new WaitForSeconds(Random.Range(1.0f, 3.0f));
        dayAudio.PlayOneShot(watADay, 3.0f);
        yield return new WaitForSeconds(50);
        isVoiceTimer = false;
    }
}
