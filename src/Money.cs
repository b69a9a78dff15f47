/*
 * Gives its money to PlayerParams through GetMoney, then destroys itself.
 */
using UnityEngine;

public class Money : MonoBehaviour {
    GameObject gameScripts;
    public int money;

    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    public void MoneyState() {
        gameScripts.GetComponent<PlayerParams>().GetMoney(money);
        Destroy(gameObject);
    }
}
