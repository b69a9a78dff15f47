using UnityEngine;

public class MWRight : MonoBehaviour {
    public MWPlay mwPlay;

    /// <summary>
    /// Steps to the next track, wrapping, and plays it if the player was playing.
    /// </summary>
    public void MWRightState() {
        mwPlay.track = (mwPlay.track + 1) % mwPlay.tracks.Length;
        if (mwPlay.GetComponent<AudioSource>().isPlaying) {
            mwPlay.MWPlayState();
        }
    }
}
