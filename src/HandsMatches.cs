/*
 * Drives a hand-held match. A left click pulses the Animator's isTrying flag, unless the match is
 * lit or the game is paused. The public FirstTrying, SecondTrying and AnimEnd steps then play the
 * strike, roll for ignition and clean up. A lit match burns five seconds, igniting any Cardboard
 * the camera aims at within 1.6 units, then uses up one item of id 4. A failed match drops, is
 * used up in AnimEnd and snaps back to its stored pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandsMatches : MonoBehaviour
{
    GameObject gameScripts;
    GameObject mainCamera;

    public GameObject fire;
    public GameObject oneMatch;
    float fireTime;

    public AudioClip matchStrike;
    public AudioClip matchLight;

    /// <summary>
    /// Captured in Start so AnimEnd and OnDisable can return the dropped match to its place in the
    /// hand.
    /// </summary>
    Vector3 startMatchPos;
    Quaternion startMatchRot;

    bool isFire;

    Ray camRay;

    // Start is called before the first frame update
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        fire.SetActive(false);
        fireTime = 5;
        startMatchPos = oneMatch.transform.localPosition;
        startMatchRot = oneMatch.transform.localRotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFire && Input.GetKeyDown(KeyCode.Mouse0) && !gameScripts.GetComponent<Pause>().isPause)
        {
            StartCoroutine(Trying());
        }

        if (isFire)
        {
            fireTime -= 1 * Time.deltaTime;

            // Set every frame so the flame keeps a fixed world orientation however the hand turns.
            fire.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 0));

            camRay = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward));
            RaycastHit hit;

            if (Physics.Raycast(camRay, out hit, 1.6f))
            {
                if (hit.collider.gameObject.GetComponent<Cardboard>()) hit.collider.gameObject.GetComponent<Cardboard>().SetFire();
            }

            if (fireTime <= 0)
            {
                fireTime = 5;
                isFire = false;
                gameScripts.GetComponent<Inventory>().AmountReduceById(4);
                fire.SetActive(false);
            }
        }
    }

    IEnumerator Trying()
    {
        GetComponent<Animator>().SetBool("isTrying", true);
        // The bool is true for one frame only, so it acts as a one-shot trigger for the Animator.
        yield return null;
        GetComponent<Animator>().SetBool("isTrying", false);
    }

    public void FirstTrying()
    {
        GetComponent<AudioSource>().PlayOneShot(matchStrike, 0.5f);
    }

    public void SecondTrying()
    {
        // The int overload excludes the upper bound, so result is 0 or 1, an even chance of
        // lighting.
        int result = Random.Range(0, 2);

        if (result == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(matchLight, 0.5f);
            fire.SetActive(true);
            isFire = true;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(matchStrike, 0.5f);
            oneMatch.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    public void AnimEnd()
    {
        if (!isFire)
        {
            gameScripts.GetComponent<Inventory>().AmountReduceById(4);
            oneMatch.GetComponent<Rigidbody>().isKinematic = true;
            oneMatch.transform.localPosition = startMatchPos;
            oneMatch.transform.localRotation = startMatchRot;
        }
    }

    /// <summary>
    /// A burning match counts as used when the object is disabled, and everything is reset so the
    /// next enable starts unlit with the match in place.
    /// </summary>
    void OnDisable()
    {
        if (isFire)
        {
            isFire = false;
            gameScripts.GetComponent<Inventory>().AmountReduceById(4);
        }

        fire.SetActive(false);
        fireTime = 5;
        oneMatch.GetComponent<Rigidbody>().isKinematic = true;
        oneMatch.transform.localPosition = startMatchPos;
        oneMatch.transform.localRotation = startMatchRot;
    }
}
