/*
 * Moves the player into a car seat and back out again. Getting in saves where the player stood,
 * turns off the controller and parents the player to the seat. Getting out unparents the player,
 * restores that spot and turns the controller back on. Which way a call goes depends on
 * PlayerParams, not on this door.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// A car door: puts the player in the seat, and back where it got in.
/// </summary>
public class DoorTrigger : MonoBehaviour {
    GameObject gameScripts;
    GameObject player;
    public Transform seat;
    Vector3 exitPos;

    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void PlayerToCar() {
        if (!gameScripts.GetComponent<PlayerParams>().GetInCar()) {
            exitPos = player.transform.position;
            player.GetComponent<FirstPersonController>().enabled = false;
            player.transform.parent = seat;
            player.transform.position = seat.position;
            // PlayerParams is also told which car door was used.
            gameScripts.GetComponent<PlayerParams>().SetInCar(true, gameObject);
        } else {
            player.transform.parent = null;
            player.transform.position = exitPos;
            player.GetComponent<FirstPersonController>().enabled = true;
            gameScripts.GetComponent<PlayerParams>().SetInCar(false, null);
        }
    }
}
