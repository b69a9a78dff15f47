using UnityEngine;

public class FloppyDisk : MonoBehaviour {
    GameObject gameScripts;

    // Start is called before the first frame update
    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update() {
        // Spins at 25 degrees per second around the local forward axis, whatever the frame rate.
        transform.Rotate(Vector3.forward * 25 * Time.deltaTime);
    }

    /// <summary>
    /// Opens the main menu and then moves it to the save screen; the menu is opened first.
    /// </summary>
    public void FloppyDiskState() {
        gameScripts.GetComponent<MainMenu>().MenuOn();
        gameScripts.GetComponent<MainMenu>().ToSave();
    }
}
