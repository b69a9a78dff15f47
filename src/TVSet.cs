/*
 * Toggles a TV between playing a looping movie texture with its soundtrack and a blank screen. It
 * switches itself off once the player is more than 10 units away.
 */
using UnityEngine;

public class TVSet : MonoBehaviour
{
    private GameObject player;
    public Renderer renderer;
    public MovieTexture movTexture;
    private AudioSource audio;

    private bool isOn;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        audio = GetComponent<AudioSource>();
        // The movie's audio plays through this object's AudioSource, so sound starts and pauses
        // together with the picture.
        audio.clip = movTexture.audioClip;
        movTexture.loop = true;
        renderer.material.mainTexture = null;
    }

    void Update()
    {
        if (isOn && Vector3.Distance(gameObject.transform.position, player.transform.position) > 10f)
        {
            // Reached only while on, so TVState takes its off branch. Pause keeps the position, so
            // switching back on resumes where it stopped.
            TVState();
        }
    }

    public void TVState()
    {
        if (!isOn)
        {
            isOn = true;
            renderer.material.mainTexture = movTexture;
            movTexture.Play();
            audio.Play();
        }
        else
        {
            isOn = false;
            renderer.material.mainTexture = null;
            movTexture.Pause();
            audio.Pause();
        }
    }
}
