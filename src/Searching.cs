/*
 * Runs a timed search of a container. It plays a sound, turns on pause, camera blur and a progress
 * bar that fills over about five real-time seconds. It then spawns one pickup per entry in the
 * item code array above the given position and tosses each with an impulse. Finally it calls
 * ClearItems on the searched object. ShowProgressBar and HideProgressBar bracket the wait, and
 * isShow keeps a second search from starting while the bar is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Searching : MonoBehaviour
{
    private GameObject mainCamera;

    public GameObject progressPanel;
    public GameObject burgerElement, milkElement, bananaElement, sodaElement, matchesElement;

    private AudioSource[] mainAudios;
    public Image progressLine;

    bool isShow;
    public AudioClip trashCan;

    void Start()
    {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        // The second AudioSource ignores listener pause, so the search sound still plays while the
        // game is paused for the search.
        mainAudios = GetComponents<AudioSource>(); mainAudios[1].ignoreListenerPause = true;
        // Starting hidden also calls PauseOff and stops coroutines.
        HideProgressBar();
    }

    void Update()
    {

    }

    public void SearchItems(GameObject obj, int[] items, Vector3 pos)
    {
        if (!isShow)
        {
            // StartCoroutine runs the coroutine up to its first yield at once, so ShowProgressBar
            // has already set isShow before this call returns.
            StartCoroutine(SearchingItems(obj, items, pos));
        }
    }

    public void ShowProgressBar()
    {
        GetComponent<Pause>().PauseOn();
        mainCamera.GetComponent<Blur>().enabled = true;
        progressPanel.SetActive(true);
        isShow = true;
        progressLine.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
    }

    public void HideProgressBar()
    {
        GetComponent<Pause>().PauseOff();
        mainCamera.GetComponent<Blur>().enabled = false;
        progressPanel.SetActive(false);
        // Also stops any coroutine this component has started.
        StopAllCoroutines();
        isShow = false;
        progressLine.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);

    }

    IEnumerator SearchingItems(GameObject obj, int[] items, Vector3 pos)
    {
        mainAudios[1].Stop();
        mainAudios[1].PlayOneShot(trashCan, 1);
        ShowProgressBar();
        // 100 steps of 0.05 s take about 5 seconds. WaitForSecondsRealtime is unaffected by
        // Time.timeScale.
        for (int i = 0; i < 100; i++)
        {
            // The bar's X scale goes from 0 to 0.99 and never reaches 1 before the bar is hidden.
            progressLine.GetComponent<RectTransform>().localScale = new Vector3(i / 100f, 1, 1);
            yield return new WaitForSecondsRealtime(0.05f);
        }
        HideProgressBar();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject tempObj;
            // Codes 0 to 4 pick burger, milk, banana, soda and matches, and any other code spawns
            // nothing. Each pickup appears 1.5 units above pos with this object's rotation.
            switch (items[i])
            {
                case 0:
                    tempObj = Instantiate(burgerElement, new Vector3(pos.x, pos.y + 1.5f, pos.z), this.transform.rotation);
                    BumpElement(tempObj);
                    break;
                case 1:
                    tempObj = Instantiate(milkElement, new Vector3(pos.x, pos.y + 1.5f, pos.z), this.transform.rotation);
                    BumpElement(tempObj);
                    break;
                case 2:
                    tempObj = Instantiate(bananaElement, new Vector3(pos.x, pos.y + 1.5f, pos.z), this.transform.rotation);
                    BumpElement(tempObj);
                    break;
                case 3:
                    tempObj = Instantiate(sodaElement, new Vector3(pos.x, pos.y + 1.5f, pos.z), this.transform.rotation);
                    BumpElement(tempObj);
                    break;
                case 4:
                    tempObj = Instantiate(matchesElement, new Vector3(pos.x, pos.y + 1.5f, pos.z), this.transform.rotation);
                    // Integer Random.Range excludes its upper bound, so matches get an amount of
                    // 2, 3 or 4.
                    tempObj.GetComponent<Element>().amount = Random.Range(2, 5);
                    BumpElement(tempObj);
                    break;

            }
        }
        // Runs only after every item has been spawned.
        obj.GetComponent<ForSearch>().ClearItems();
    }

    private void BumpElement(GameObject bumpObj)
    {
        // A prefab without a Rigidbody is spawned but not moved. Otherwise it gets an impulse
        // along this object's up axis and a spin.
        if (bumpObj.GetComponent<Rigidbody>())
        {
            bumpObj.GetComponent<Rigidbody>().AddForce(this.transform.up * 3f, ForceMode.Impulse);
            bumpObj.GetComponent<Rigidbody>().AddTorque(5f, 5f, 5f, ForceMode.Impulse);
        }
    }
}
