/*
 * Melee hand: a click outside pause pulses the isSlap animator bool for one frame, and PlaySlap
 * runs the hit check and plays the slap sound only when a HitBox was struck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hand : MonoBehaviour {
    GameObject player;
    GameObject mainCamera;
    GameObject gameScripts;
    public AudioClip slap;
    public AudioClip attack;
    public float damage;
    bool isHitted = false;

    // Start is called before the first frame update
    void Start() {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Mouse0) && !gameScripts.GetComponent<Pause>().isPause) {
            StartCoroutine(Slap());
        }
    }

    public void PlaySlap() {
        PeopleHit();
        // isHitted is set only by PeopleHit and cleared here, so each swing starts from false.
        if (isHitted) {
            GetComponent<AudioSource>().PlayOneShot(slap, 0.5f);
            isHitted = false;
        }
    }

    public void PeopleHit() {
        RaycastHit raychit;
        // Sweeps a sphere of radius 0.5 forward from the camera for at most 2 units and uses only
        // the first collider it touches; the *2 on the direction does not change the range.
        if (Physics.SphereCast(mainCamera.transform.position, 0.5f, mainCamera.transform.TransformDirection(Vector3.forward) * 2, out raychit, 2)) {
            if (raychit.transform.GetComponent<HitBox>()) {
                raychit.transform.GetComponent<HitBox>().HitMe(damage, false, player);
                isHitted = true;
            }
        }
    }

    IEnumerator Slap() {
        GetComponent<Animator>().SetBool("isSlap", true);
        yield return null;
        GetComponent<Animator>().SetBool("isSlap", false);
    }

    public void PlayAttack() {
        GetComponent<AudioSource>().PlayOneShot(attack, 1.0f);
    }
}
