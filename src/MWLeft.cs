using UnityEngine;

public class MWLeft : MonoBehaviour {
    public MWPlay mwPlay;

    /// <summary>
    /// Steps to the previous track, wrapping, and plays it if the player was playing.
    /// </summary>
    public void MWLeftState() {
        mwPlay.track = (mwPlay.track + mwPlay.tracks.Length - 1) % mwPlay.tracks.Length;
        if (mwPlay.GetComponent<AudioSource>().isPlaying) {
            mwPlay.MWPlayState();
        }
    }
}
