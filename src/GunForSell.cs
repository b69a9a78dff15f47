using UnityEngine;

public class GunForSell : MonoBehaviour {
    GameObject gunTrader;
    public int weap;

    // Start is called before the first frame update
    void Start() {
        gunTrader = GameObject.FindGameObjectWithTag("GunTrader");
    }

    // Update is called once per frame
    void Update() {
        
    }

    /// <summary>
    /// Passes this item's weapon number to the one tagged trader.
    /// </summary>
    public void SellGun() {
        gunTrader.GetComponent<GunTrader>().BuyWeapon(weap);
    }
}
