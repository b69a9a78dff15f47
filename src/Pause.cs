using UnityEngine;

/// <summary>
/// Stops game time and pauses the listener; an AudioSource that ignores the listener pause keeps
/// playing, and real-time waits keep counting.
/// </summary>
public class Pause : MonoBehaviour {
    public bool isPause;

    public void PauseOn() {
        isPause = true;
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void PauseOff() {
        isPause = false;
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
}
