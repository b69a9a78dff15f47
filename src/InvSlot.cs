using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A UI slot: a click while the pointer is over it opens the inventory menu for this slot.
/// </summary>
public class InvSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    GameObject gameScripts;

    bool isPointer;

    // Start is called before the first frame update
    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    // Update is called once per frame
    void Update()
    {
        // Polled in Update rather than using a click handler, so the click is read from the same
        // mouse button as the rest of the game.
        if (isPointer && Input.GetKeyDown(KeyCode.Mouse0))
        {
            gameScripts.GetComponent<Inventory>().SetInvMenu(this.gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointer = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointer = false;
    }
}
