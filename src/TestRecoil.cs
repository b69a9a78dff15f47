/*
 * ShotRecoil starts a coroutine that holds recoilAccel at 20 and recoilSpeed at 4 for a delay,
 * then sets recoilAccel to -20 and recoilSpeed back to 1. Update then eases recoilAccel toward
 * zero whenever no recoil is running.
 */
using System.Collections;
using UnityEngine;

public class TestRecoil : MonoBehaviour
{
    float seconds = 0;

    public float secondsDelay = 0.3f;
    public float recoilSpeed = 1f;
    public float recoilAccel = 0;
    
    bool isRecoil;

    void Start()
    {

    }

    void Update()
    {
        if (!isRecoil)
        {
            // This decay depends on frame rate: at 60 fps it removes about a sixth of the value
            // per frame.
            recoilAccel = Mathf.Lerp(recoilAccel, 0f, Time.deltaTime * 10);
        }
    }

    public void ShotRecoil()
    {
        StartCoroutine(CoShotRecoil());
    }

    IEnumerator CoShotRecoil()
    {
        recoilAccel = 0;
        seconds = 0;
        recoilSpeed = 4f;
        // With the default secondsDelay of 0.3, the loop runs once: 0 < 0.3 passes, then 0.3 ends
        // it. The hold therefore lasts one 0.1 s wait.
        while (seconds < secondsDelay)
        {
            isRecoil = true;
            seconds += 0.3f;
            recoilAccel = 20f;
            yield return new WaitForSeconds(0.1f);
        }
        isRecoil = false;
        recoilAccel = -20f;
        seconds = 0;
        recoilSpeed = 1f;
    }
}
