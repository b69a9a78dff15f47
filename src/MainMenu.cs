using UnityEngine;

public class MainMenu : MonoBehaviour {
    public GameObject menuPanel;
    public GameObject savePanel;
    public bool isMenu;

    public void MenuOn() {
        GetComponent<Pause>().PauseOn();
        menuPanel.SetActive(true);
        isMenu = true;
    }

    public void MenuOff() {
        menuPanel.SetActive(false);
        savePanel.SetActive(false);
        GetComponent<Pause>().PauseOff();
        isMenu = false;
    }

    public void ToSave() {
        menuPanel.SetActive(false);
        savePanel.SetActive(true);
    }

    /// <summary>
    /// Stores the money under the key that PlayerParams.Start reads when Global.curLevel is this
    /// slot.
    /// </summary>
    public void Save(int slot) {
        PlayerPrefs.SetInt(slot + "_PlayerMoney", GetComponent<PlayerParams>().playerMoney);
        PlayerPrefs.Save();
    }
}
