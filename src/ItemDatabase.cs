using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item ids must equal their index in this list, because Inventory reads database.items[id]
/// directly.
/// </summary>
public class ItemDatabase : MonoBehaviour
{
    public List<Item> items = new List<Item>();

    // Start is called before the first frame update
    void Start()
    {
       items.Add(new Item(0, "Burger", "Old burger", Item.ItemType.Other, 1));
       items.Add(new Item(1, "Milk", "Old milk", Item.ItemType.Other, 1));
       items.Add(new Item(2, "Banana", "Old banana", Item.ItemType.Other, 1));
       items.Add(new Item(3, "Soda", "Old soda", Item.ItemType.Other, 1));
       // A new stack of matches defaults to 5, and each strike or burn-out takes one.
       items.Add(new Item(4, "Matches", "Old matches", Item.ItemType.ForHands, 5));
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
