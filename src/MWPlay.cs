using UnityEngine;

/// <summary>
/// The play button of a music player; its MWStop, MWLeft and MWRight buttons point at it.
/// </summary>
public class MWPlay : MonoBehaviour {
    public AudioClip[] tracks;
    public int track;

    public void MWPlayState() {
        GetComponent<AudioSource>().clip = tracks[track];
        GetComponent<AudioSource>().Play();
    }
}
