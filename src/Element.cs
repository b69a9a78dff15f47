using UnityEngine;

public class Element : MonoBehaviour {
    GameObject gameScripts;
    public int itemID;
    public int amount = 1;

    // Start is called before the first frame update
    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void GetElement() {
        // Item 4 always goes into the inventory; every other item is taken only while fewer than
        // 20 items are held.
        if(itemID == 4) {
            gameScripts.GetComponent<Inventory>().AddItem(itemID, amount);
            Destroy(gameObject);
        } else {
            // When the inventory is full the pickup stays in the world, so the player can try
            // again later.
            if(gameScripts.GetComponent<Inventory>().itemsCount < 20) {
                gameScripts.GetComponent<Inventory>().AddItem(itemID, amount);
                Destroy(gameObject);
            }
        }
    }
}
