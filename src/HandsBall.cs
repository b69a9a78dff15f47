/*
 * Throwable toy held in the hands: a click outside pause while ballCount is above zero pulses
 * isDrop, and DropToy spawns newToy at the hand facing the camera's direction, hides the held
 * model and spends one toy. When none remain, RemoveMe resets the animator and then removes weapon
 * 7 from Weapons a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandsBall : MonoBehaviour {
    GameObject mainCamera;
    GameObject gameScripts;
    public int ballCount = 1;
    public GameObject handsToy;
    public GameObject newToy;
    public Text ammoText;

    // Start is called before the first frame update
    void Start() {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    private void FixedUpdate() {
        ammoText.text = ballCount.ToString();
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Mouse0) && ballCount > 0 && !gameScripts.GetComponent<Pause>().isPause) {
            StartCoroutine(DropToyAnim());
        }
    }

    IEnumerator DropToyAnim() {
        GetComponent<Animator>().SetBool("isDrop", true);
        yield return null;
        GetComponent<Animator>().SetBool("isDrop", false);
    }

    void DropToy() {
        Instantiate(newToy, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), mainCamera.transform.rotation);
        handsToy.GetComponent<Renderer>().enabled = false;
        ballCount--;
        if(ballCount <= 0) {
            StartCoroutine(RemoveMe());
        }
    }

    void RendererOn() {
        handsToy.GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Showing the held model on enable undoes the hide left by the last DropToy when the weapon is
    /// selected again.
    /// </summary>
    private void OnEnable() {
        handsToy.GetComponent<Renderer>().enabled = true;
    }

    IEnumerator RemoveMe() {
        GetComponent<Animator>().Rebind();
        GetComponent<Animator>().SetTrigger("Reset");
        // RemoveWeapon runs a frame after the animator is rebound and reset, not in the same frame
        // as the last DropToy.
        yield return null;
        gameScripts.GetComponent<Weapons>().RemoveWeapon(7);
    }
}
