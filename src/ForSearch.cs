/*
 * Keeps a small random set of item IDs that is handed to the Searching component when this object
 * is searched, refilling it at start and then every 500 seconds through a coroutine that Update
 * restarts whenever none is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForSearch : MonoBehaviour {
    GameObject gameScripts;
    ItemDatabase database;
    public int[] items;
    bool isUpdateDelay;

    // Start is called before the first frame update
    void Start() {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();
        UpdateItems();
    }

    // Update is called once per frame
    void Update() {
        if (!isUpdateDelay) {
            StartCoroutine(UpdateDelay());
        }
    }

    public void ForSearchState() {
        gameScripts.GetComponent<Searching>().SearchItems(gameObject, items, transform.position);
    }

    public void ClearItems() {
        items = new int [0];
    }

    public void UpdateItems() {
        // One time in three the array is reallocated with 1 or 2 slots, since the int Range upper
        // bound is exclusive; otherwise the current length is kept, so an array emptied by
        // ClearItems stays empty until this branch hits.
        if(Random.Range(0, 3) == 0) {
            items = new int[Random.Range(1, 3)];
        }
        for (int i = 0; i < items.Length; i++) {
            items[i] = database.items[Random.Range(0, database.items.Count)].itemID;
        }
    }

    IEnumerator UpdateDelay() {
        isUpdateDelay = true;
        yield return new WaitForSeconds(500);
        UpdateItems();
        isUpdateDelay = false;
    }
}
