/*
 * Casts a 2-unit ray forward from this object every frame and sets isToggler when it hits
 * something interactive. OnGUI then draws a centered texture unless the Pause component on the
 * object tagged Scripts reports a pause. On E it casts again and calls the matching action on
 * whatever was hit. Interactive means one of a set of tags, or having a TVSet, GunForSell or
 * Element component.
 */
using UnityEngine;

public class Toggler : MonoBehaviour
{
    private Ray camRay;
    public Texture2D toggler;
    public bool isToggler;

    private GameObject gameScripts;

    void Start()
    {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    void Update()
    {
        // Direction is this object's forward in world space. The "* 1" leaves it unchanged.
        camRay = new Ray(this.transform.position, this.transform.TransformDirection(Vector3.forward) * 1);
        RaycastHit hit;
        if (Physics.Raycast(camRay, out hit, 2f))
        {
            // This test only controls the highlight. A tag listed here triggers an action on E
            // only if it also has a branch below.
            if (hit.collider.tag == "Door" ||
                hit.collider.tag == "ForTruck" ||
                hit.collider.tag == "DoorTrigger" ||
                hit.collider.tag == "Money" ||
                hit.collider.gameObject.GetComponent<TVSet>() ||
                hit.collider.gameObject.GetComponent<GunForSell>() ||
                hit.collider.tag == "Terminal" ||
                hit.collider.tag == "WaterTap" ||
                hit.collider.tag == "DragObj" ||
                hit.collider.tag == "FloppyDisk" ||
                hit.collider.tag == "TrashCan" ||
                hit.collider.gameObject.GetComponent<Element>() ||
                hit.collider.tag == "MWLeft" ||
                hit.collider.tag == "MWRight" ||
                hit.collider.tag == "MWPlay" ||
                hit.collider.tag == "MWStop")
            {
                isToggler = true;
            }
            else
            {
                isToggler = false;
            }
        }
        else
        {
            isToggler = false;
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            // Casts again with the same ray and range, so the target is whatever the ray hits at
            // the moment E is pressed.
            if (Physics.Raycast(camRay, out hit, 2f))
            {
                // These are separate ifs, not else-ifs, so one object matching several tests gets
                // every matching action. Each tag branch expects the hit object to carry the
                // component it calls.
                if (hit.collider.tag == "Door")
                {
                    hit.collider.gameObject.GetComponent<Door>().DoorState();
                }
                if (hit.collider.tag == "DoorTrigger")
                {
                    hit.collider.gameObject.GetComponent<DoorTrigger>().PlayerToCar();
                }
                if (hit.collider.tag == "Money")
                {
                    hit.collider.gameObject.GetComponent<Money>().MoneyState();
                }
                if (hit.collider.gameObject.GetComponent<TVSet>())
                {
                    hit.collider.gameObject.GetComponent<TVSet>().TVState();
                }
                if (hit.collider.gameObject.GetComponent<GunForSell>())
                {
                    hit.collider.gameObject.GetComponent<GunForSell>().SellGun();
                }
                if (hit.collider.tag == "Terminal")
                {
                    // The Terminal tag leads to a Bowling component, not a component named after
                    // the tag.
                    hit.collider.gameObject.GetComponent<Bowling>().PinsReset();
                }

                if (hit.collider.tag == "WaterTap")
                {
                    hit.collider.gameObject.GetComponent<WaterTap>().WaterJetState();
                }

                if (hit.collider.tag == "FloppyDisk")
                {
                    hit.collider.gameObject.GetComponent<FloppyDisk>().FloppyDiskState();
                }

                if (hit.collider.tag == "TrashCan")
                {
                    hit.collider.gameObject.GetComponent<ForSearch>().ForSearchState();
                }

                if (hit.collider.gameObject.GetComponent<Element>())
                {
                    hit.collider.gameObject.GetComponent<Element>().GetElement();
                }
                if (hit.collider.tag == "MWLeft")
                {
                    hit.collider.gameObject.GetComponent<MWLeft>().MWLeftState();
                }
                if (hit.collider.tag == "MWRight")
                {
                    hit.collider.gameObject.GetComponent<MWRight>().MWRightState();
                }
                if (hit.collider.tag == "MWPlay")
                {
                    hit.collider.gameObject.GetComponent<MWPlay>().MWPlayState();
                }
                if (hit.collider.tag == "MWStop")
                {
                    hit.collider.gameObject.GetComponent<MWStop>().MWStopState();
                }
            }
        }
    }

    void OnGUI()
    {
        if (!gameScripts.GetComponent<Pause>().isPause && isToggler)
        {
            // Draws the texture at its own pixel size, centered by integer division of its width
            // and height.
            GUI.DrawTexture(new Rect(Screen.width / 2 - toggler.width / 2, Screen.height / 2 - toggler.height / 2, toggler.width, toggler.height), toggler);
        }
    }
}
