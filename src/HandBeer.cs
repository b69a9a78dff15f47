/*
 * Beer in hand: a click outside pause pulses the isDrunk animator bool for one frame. PlayBurp
 * plays the burp, puts the first-person controller into its drunk state, switches on motion blur
 * and vignette on the camera, and after 0.7 seconds damages the player through PlayerParams.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandBeer : MonoBehaviour {
    GameObject gameScripts;
    GameObject mainCamera;
    GameObject player;
    public AudioClip drunk;
    public AudioClip beerBurp;
    // Start is called before the first frame update
    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Mouse0) && !gameScripts.GetComponent<Pause>().isPause) {
            StartCoroutine(Drunk());
        }
    }

    public void PlayDrunk() {
        GetComponent<AudioSource>().PlayOneShot(drunk, 1.0f);
    }

    IEnumerator Drunk() {
        GetComponent<Animator>().SetBool("isDrunk", true);
        yield return null;
        GetComponent<Animator>().SetBool("isDrunk", false);
    }

    IEnumerator Help() {
        GetComponent<Animator>().SetBool("isHelp", true);
        yield return null;
        GetComponent<Animator>().SetBool("isHelp", false);
    }

    public void PlayBurp() {
        StartCoroutine(StartPlayBurp());
    }

    IEnumerator StartPlayBurp() {
        GetComponent<AudioSource>().PlayOneShot(beerBurp, 1.0f);
        player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().StartDrunk();
        mainCamera.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
        mainCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().enabled = true;
        // Each PlayBurp starts its own coroutine, so a second burp within this wait leads to a
        // second, separate damage.
        yield return new WaitForSeconds(0.7f);
        // Random.Range with floats includes both ends, so the damage is between 30 and 40, applied
        // along this hand's forward direction.
        gameScripts.GetComponent<PlayerParams>().Damage(Random.Range(30f, 40f), transform.forward);
    }
}
