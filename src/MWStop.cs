/*
 * Stops the music player's audio when its stop button is used.
 */
using UnityEngine;

public class MWStop : MonoBehaviour {
    public MWPlay mwPlay;

    public void MWStopState() {
        mwPlay.GetComponent<AudioSource>().Stop();
    }
}
