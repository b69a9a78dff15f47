/*
 * Sells weapons by ID: BuyWeapon checks the player's money in PlayerParams against the fixed price
 * for that ID and, when enough is held, adds the weapon through Weapons and deducts the price. IDs
 * without a case, such as 1 or 8, and purchases the player cannot afford change nothing and report
 * nothing.
 */
using UnityEngine;

public class GunTrader : MonoBehaviour {
    GameObject gameScripts;
    /// <summary>
    /// Prices by ID: 2 revolver 120, 3 AK 300, 4 shotgun 200, 5 knife 10, 6 pistol 100, 7 grenade
    /// 50, 9 bottle 10, 10 toy pistol 10.
    /// </summary>
    int costRevolver = 120;
    int costAK = 300;
    int costPistol = 100;
    int costShotgun = 200;
    int costKnife = 10;
    int costGrenade = 50;
    int costBottle = 10;
    int costToyPistol = 10;

    // Start is called before the first frame update
    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void BuyWeapon(int weap) {
        switch(weap) {
            case 2:
                // The test is >=, so money equal to the price still buys: with 250 money, ID 4
                // leaves 50, while ID 3 at 300 is refused and nothing changes.
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costRevolver) {
                    // The price is taken right after AddWeapon in the same call, with no check of
                    // what AddWeapon did.
                    gameScripts.GetComponent<Weapons>().AddWeapon(2);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costRevolver;
                }
                break;
            case 3:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costAK) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(3);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costAK;
                }
                break;
            case 4:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costShotgun) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(4);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costShotgun;
                }
                break;
            case 5:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costKnife) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(5);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costKnife;
                }
                break;
            case 6:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costPistol) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(6);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costPistol;
                }
                break;
            case 7:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costGrenade) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(7);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costGrenade;
                }
                break;
            case 9:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costBottle) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(9);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costBottle;
                }
                break;
            case 10:
                if (gameScripts.GetComponent<PlayerParams>().playerMoney >= costToyPistol) {
                    gameScripts.GetComponent<Weapons>().AddWeapon(10);
                    gameScripts.GetComponent<PlayerParams>().playerMoney -= costToyPistol;
                }
                break;
        }
    }
}
