/*
 * Keeps the player's items in a fixed-length list that lines up index by index with the UI slots
 * under iconsPanel, where an Item whose itemName is null stands for an empty slot. Tab shows or
 * hides the inventory, which pauses the game and blurs the camera. AddItem places ItemDatabase
 * entries into the first free slot, stacking only matches (id 4). A clicked slot becomes
 * currentSlot through SetInvMenu, and UseItem or DropItem then act on it and free it with
 * RemoveItem. AmountReduceById lets other scripts consume matches one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable lets Unity show and save the item list in the Inspector.
/// </summary>
[System.Serializable]
public class Item
{
    public int itemID;
    public string itemName;
    public string itemDescr;
    public ItemType itemType;
    public int itemAmount;

    public Sprite itemTexture;

    public enum ItemType
    {
        ForHands,
        Other
    }
    
    /// <summary>
    /// An Item built this way has a null itemName and itemID 0, which Inventory treats as an empty
    /// slot.
    /// </summary>
    public Item()
    {

    }

    public Item(int id, string name, string descr, ItemType type, int amount)
    {
        itemID = id;
        itemName = name;
        itemDescr = descr;
        itemType = type;
        itemAmount = amount;

        // For the name Matches this loads the sprite at ItemIcons/IcoMatches from a Resources
        // folder; Resources.Load returns null if no such sprite exists.
        itemTexture = Resources.Load<Sprite>("ItemIcons/Ico" + name);
    }
}
public class Inventory : MonoBehaviour
{
    public List<Item> inventoryItems = new List<Item>();
    ItemDatabase database;

    GameObject player;
    GameObject mainCamera;

    public GameObject survivedText;

    public GameObject invCanvas;
    public GameObject iconsPanel;
    public GameObject invMenuPanel;

    /// <summary>
    /// Filled in Start from iconsPanel's children, and invSlots[i] always shows inventoryItems[i].
    /// </summary>
    public GameObject[] invSlots;
    /// <summary>
    /// The slot last chosen through SetInvMenu, which UseItem and DropItem act on.
    /// </summary>
    public GameObject currentSlot;

    public GameObject burgerElement;
    public GameObject milkElement;
    public GameObject bananaElement;
    public GameObject sodaElement;
    public GameObject matchesElement;

    public Button useButton;

    AudioSource[] mainAudios;

    public Sprite emptySlot;

    public Text headerText;

    int slotsCount;
    /// <summary>
    /// Number of filled slots, raised in AddItem and lowered in RemoveItem, and shown in the
    /// header.
    /// </summary>
    public int itemsCount;

    public bool isShow;

    public AudioClip eating;
    public AudioClip drinkingWater;

    // Start is called before the first frame update
    void Start()
    {
        database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();
        player = GameObject.FindGameObjectWithTag("Player");
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        mainAudios = GetComponents<AudioSource>();

        // Audio source 1 plays eating and drinking, and ignoring listener pause keeps it audible
        // if the AudioListener is paused while the inventory is open.
        mainAudios[1].ignoreListenerPause = true;

        slotsCount = iconsPanel.transform.childCount;
        invSlots = new GameObject[slotsCount];

        for (int i = 0; i < invSlots.Length; i++)
        {
            invSlots[i] = iconsPanel.transform.GetChild(i).gameObject;
        }

        // One empty Item per slot, so list indices line up with invSlots; RemoveItem keeps the
        // length fixed afterwards.
        for (int i = 0; i < slotsCount; i++)
        {
            inventoryItems.Add(new Item());
        }

        InventoryHide();
        invMenuPanel.SetActive(false);

        useButton.interactable = true;
    }

    // Update is called once per frame
    void Update()
    {        
        // Tab toggles only while the player object is active and the main menu, sleep and death
        // states are all off.
        if (Input.GetKeyDown(KeyCode.Tab) && player.active && !GetComponent<MainMenu>().isMenu && !GetComponent<PlayerParams>().isSleep && !GetComponent<PlayerParams>().isDead)
        {
            if (!isShow)
            {
                InventoryShow();
            }
            else
            {
                InventoryHide();
            }
        }
    }

    void FixedUpdate()
    {
       
    }

    /// <summary>
    /// Opening hides the search progress bar, pauses, blurs the camera, swaps the survived text for
    /// the inventory canvas and closes any open item menu.
    /// </summary>
    public void InventoryShow()
    {
        GetComponent<Searching>().HideProgressBar();
        GetComponent<Pause>().PauseOn();
        mainCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = true;
        invCanvas.active = true;
        survivedText.active = false;
        invMenuPanel.SetActive(false);

        UpdateHeaderText();

        isShow = true;
    }

    public void InventoryHide()
    {
        GetComponent<Pause>().PauseOff();
        mainCamera.GetComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
        invCanvas.active = false;
        survivedText.active = true;

        isShow = false;
    }

    /// <summary>
    /// Only id 4 stacks: if a slot already holds it, the amount is added there, so 5 held plus 3
    /// gives 8. Any other id, or a first id 4, goes into the first empty slot, and with no empty
    /// slot nothing is added.
    /// </summary>
    public void AddItem(int id, int amount)
    {
        if (IsExists(id) && id == 4) 
        {
            for (int i = 0; i < slotsCount; i++)
            {
                if (inventoryItems[i].itemID == id)
                {
                    for (int j = 0; j < database.items.Count; j++)
                    {
                        if (inventoryItems[i].itemName == database.items[j].itemName)
                        {
                            inventoryItems[i].itemAmount += amount;
                            UpdateAmountText(i);
                        }
                    }
                }
            }  
        }
        else
        {
            for (int i = 0; i < slotsCount; i++)
            {
                if (inventoryItems[i].itemName == null)
                {
                    // Indexes database.items by id, which works because ItemDatabase adds its
                    // entries in id order 0 to 4.
                    inventoryItems[i] = database.items[id];
                    invSlots[i].GetComponent<Image>().sprite = database.items[id].itemTexture;

                    if (id == 4)
                    {
                        inventoryItems[i].itemAmount = amount;
                        UpdateAmountText(i);

                        // Holding matches also registers weapon 13 with Weapons, and RemoveItem
                        // takes it away again.
                        GetComponent<Weapons>().AddWeapon(13);
                    }

                    itemsCount++;
                    UpdateHeaderText();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The selection changes only while the item menu is closed. Clicks on other slots keep the
    /// current choice until ResetInvMenu closes the menu, and the menu opens only for a filled
    /// slot.
    /// </summary>
    public void SetInvMenu(GameObject slot)
    {        
        if (!invMenuPanel.active)
        {
            currentSlot = slot;
        }

        for (int i = 0; i < invSlots.Length; i++)
        {
            if(currentSlot == invSlots[i] && inventoryItems[i].itemName != null)
            {
                invMenuPanel.SetActive(true);

                // Items used by hand, like matches, can only be dropped, not used from the menu;
                // any other item can be used.
                useButton.interactable = inventoryItems[i].itemType != Item.ItemType.ForHands;
            }
        }
    }

    public void ResetInvMenu()
    {
        useButton.interactable = true;
        invMenuPanel.SetActive(false);
    }

    public void UseItem()
    {
        for (int i = 0; i < invSlots.Length; i++)
        {
            if (currentSlot == invSlots[i] && inventoryItems[i].itemName != null)
            {
                // Ids 0 and 2 raise hunger and ids 1 and 3 raise thirst, each by a random 10 to
                // 40. The item is then consumed and the menu closed.
                switch (inventoryItems[i].itemID)
                {
                    
                    case 0:
                        // Stopping first cuts off a previous eating or drinking sound so the two
                        // do not overlap.
                        mainAudios[1].Stop();
                        mainAudios[1].PlayOneShot(eating, 0.5f);

                        GetComponent<PlayerParams>().playerHunger += Random.Range(10.0f, 40.0f);
                        break;

                    case 1:
                        mainAudios[1].Stop();
                        mainAudios[1].PlayOneShot(drinkingWater, 0.5f);

                        GetComponent<PlayerParams>().playerThirst += Random.Range(10.0f, 40.0f);
                        break;

                    case 2:
                        mainAudios[1].Stop();
                        mainAudios[1].PlayOneShot(eating, 0.5f);

                        GetComponent<PlayerParams>().playerHunger += Random.Range(10.0f, 40.0f);
                        break;

                    case 3:
                        mainAudios[1].Stop();
                        mainAudios[1].PlayOneShot(drinkingWater, 0.5f);

                        GetComponent<PlayerParams>().playerThirst += Random.Range(10.0f, 40.0f);
                        break;
                }

                GetComponent<PlayerParams>().UpdateGUI();
                RemoveItem(i);
                ResetInvMenu();

                break;
            }
        }
    }

    public void DropItem()
    {
        for (int i = 0; i < invSlots.Length; i++)
        {
            if (currentSlot == invSlots[i] && inventoryItems[i].itemName != null)
            {
                GameObject drop;

                switch (inventoryItems[i].itemID)
                {
                    case 0:
                        // Each drop spawns its prefab 1 unit in front of the camera, using this
                        // object's rotation.
                        drop = Instantiate(burgerElement, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z) + mainCamera.transform.forward * 1.0f, transform.rotation);
                        break;

                    case 1:
                        drop = Instantiate(milkElement, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z) + mainCamera.transform.forward * 1.0f, transform.rotation);
                        break;

                    case 2:
                        drop = Instantiate(bananaElement, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z) + mainCamera.transform.forward * 1.0f, transform.rotation);
                        break;

                    case 3:
                        drop = Instantiate(sodaElement, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z) + mainCamera.transform.forward * 1.0f, transform.rotation);
                        break;

                    case 4:
                        drop = Instantiate(matchesElement, new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z) + mainCamera.transform.forward * 1.0f, transform.rotation);
                        // The spawned matches Element carries the remaining count, so the stack
                        // keeps its size.
                        drop.GetComponent<Element>().amount = inventoryItems[i].itemAmount;
                        break;
                }

                RemoveItem(i);
                ResetInvMenu();

                break;
            }
        }
    }

    /// <summary>
    /// The slot is replaced with an empty Item, keeping the list length equal to the slot count.
    /// </summary>
    public void RemoveItem(int slotIndex)
    {
        // Removing matches also takes weapon 13 away from Weapons.
        if (inventoryItems[slotIndex].itemID == 4) 
        {
            GetComponent<Weapons>().RemoveWeapon(13);
        }

        inventoryItems.RemoveAt(slotIndex);
        inventoryItems.Insert(slotIndex, new Item());
        invSlots[slotIndex].GetComponent<Image>().sprite = emptySlot;

        // The new empty Item has a null name, so UpdateAmountText clears the count label.
        UpdateAmountText(slotIndex);
        itemsCount--;
        UpdateHeaderText();
    }

    void UpdateHeaderText()
    {
        headerText.text = "Inventory (" + itemsCount + "/20)";
    }

    /// <summary>
    /// True when any slot holds an item whose name matches a database entry with this id.
    /// </summary>
    bool IsExists(int itemId)
    {
        for (int i = 0; i < database.items.Count; i++)
        {
            if (database.items[i].itemID == itemId)
            {
                for (int j = 0; j < slotsCount; j++)
                {
                    if (inventoryItems[j].itemName == database.items[i].itemName)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public void AmountIncrease()
    {
    }

    /// <summary>
    /// Takes one from every slot holding this id and empties a slot that reaches 0. For example,
    /// matches at 1 become 0, so the slot is freed and weapon 13 removed.
    /// </summary>
    public void AmountReduceById(int itemId)
    {
        for (int i = 0; i < slotsCount; i++)
        {
            // Empty slots also have itemID 0, so the name match against the database keeps them
            // from being counted for id 0.
            if (inventoryItems[i].itemID == itemId)
            {
                for (int j = 0; j < database.items.Count; j++)
                {
                    if (inventoryItems[i].itemName == database.items[j].itemName)
                    {
                        inventoryItems[i].itemAmount--;
                        UpdateAmountText(i);

                        if (inventoryItems[i].itemAmount <= 0)
                        {
                            RemoveItem(i);
                        }
                    }
                }
            }
        }
    }

    void UpdateAmountText(int slotIndex)
    {
        // Every database entry is compared in turn and each mismatch blanks the label. A matches
        // count stays visible only because Matches is the last database entry, and an empty slot
        // always ends blank.
        for (int i = 0; i < database.items.Count; i++)
        {
            if (inventoryItems[slotIndex].itemName == database.items[i].itemName)
            {
                if (inventoryItems[slotIndex].itemID == 4) invSlots[slotIndex].transform.GetChild(0).GetComponent<Text>().text = inventoryItems[slotIndex].itemAmount.ToString();
            }
            else
            {
                invSlots[slotIndex].transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            }
        }
    }
}
