/*
 * Runs a day clock that Update advances every frame, turning hrs and min into a sun rotation and,
 * during hours 8, 9, 17 and 18, into blended light, ambient and fog settings through SetAmbient. A
 * second counter of survived time runs alongside it from zero and reports days and hours to
 * PlayerParams on the same object each time a game hour passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTime : MonoBehaviour {
    GameObject mainCamera;
    public GameObject sunObj;
    public AudioSource dayAudio;
    public AudioSource nightAudio;

    /// <summary>
    /// Game minutes per real second: with the default 120 a game hour takes 0.5 seconds and a whole
    /// day 12 seconds.
    /// </summary>
    public float timeFactor = 120;
    public float min;
    float survivedMin;
    int survivedHrs;
    int survivedDays;
    public float hrs = 17;

    float startSunInt = 1;
    float midSunInt = 0.5f;
    /// <summary>
    /// Never assigned, so it stays 0 and the sun light fades out completely during hour 18.
    /// </summary>
    float endSunInt;

    Color startFogColor;
    Color endFogColor;
    Color midFogColor;
    Color startCamColor;
    Color endCamColor;
    Color startSunColor;
    Color endSunColor;
    float startFogDens = 0.003f;
    float endFogDens = 0.02f;
    float midFogDens = 0.012f;

    // Start is called before the first frame update
    void Start() {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

        startFogColor = new Color32(255, 255, 255, 255);
        endFogColor = new Color32(9, 9, 9, 255);
        midFogColor = new Color32(25, 25, 25, 255);
        startCamColor = new Color32(141, 173, 223, 255);
        endCamColor = new Color32(12, 16, 23, 255);
        startSunColor = new Color32(255, 246, 229, 255);
        endSunColor = new Color32(255, 164, 0, 255);
    }

    // Update is called once per frame
    void Update() {
        min += timeFactor * Time.deltaTime;
        // The overflow past 60 is dropped rather than carried, so each hour restarts its blend
        // from min 0.
        if(min >= 60) {
            min = 0;
            hrs++;
            if(hrs > 23) {
                hrs = 0;
            }
        }

        survivedMin += timeFactor * Time.deltaTime;
        if (survivedMin >= 60) {
            survivedMin = 0;
            survivedHrs++;
            if(survivedHrs > 23) {
                survivedHrs = 0;
                survivedDays++;
            }
            // Called once per game hour, after the day rollover, so the reported day count is
            // already current.
            NewSurvivedTime();
        }

        // Pitch is the share of the day since 08:00 times 360, so 08:00 gives 0 degrees and 17:30
        // gives ((9*60+30)/1440)*360 = 142.5; hours before 8 give negative angles.
        sunObj.transform.rotation = Quaternion.Euler(360 * ((((int)hrs - 8) * 60 + min) / 1440), -30, 0);
        SetAmbient();
    }

    /// <summary>
    /// Each listed hour blends with min/60 as the 0 to 1 factor: 17 dims the sun from 1 to 0.5 and
    /// thickens and darkens the fog, 18 finishes at the night values and lowers ambient to 0.8, and
    /// 8 and 9 run the same steps backwards. In any other hour nothing is touched, so the settings
    /// keep their last blended values.
    /// </summary>
    void SetAmbient() {
        if(hrs == 17) {
            sunObj.GetComponent<Light>().intensity = Mathf.Lerp(startSunInt, midSunInt, min / 60);
            RenderSettings.fogDensity = Mathf.Lerp(startFogDens, midFogDens, min / 60);
            RenderSettings.fogColor = Color.Lerp(startFogColor, midFogColor, min / 60);
        }
        if (hrs == 18) {
            RenderSettings.ambientIntensity = Mathf.Lerp(1, 0.8f, min / 60);
            sunObj.GetComponent<Light>().intensity = Mathf.Lerp(midSunInt, endSunInt, min / 60);
            RenderSettings.fogDensity = Mathf.Lerp(midFogDens, endFogDens, min / 60);
            RenderSettings.fogColor = Color.Lerp(midFogColor, endFogColor, min / 60);
        }
        if (hrs == 8) {
            RenderSettings.ambientIntensity = Mathf.Lerp(0.8f, 1, min / 60);
            sunObj.GetComponent<Light>().intensity = Mathf.Lerp(endSunInt, midSunInt, min / 60);
            RenderSettings.fogDensity = Mathf.Lerp(endFogDens, midFogDens, min / 60);
            RenderSettings.fogColor = Color.Lerp(endFogColor, midFogColor, min / 60);
        }
        if (hrs == 9) {
            sunObj.GetComponent<Light>().intensity = Mathf.Lerp(midSunInt, startSunInt, min / 60);
            RenderSettings.fogDensity = Mathf.Lerp(midFogDens, startFogDens, min / 60);
            RenderSettings.fogColor = Color.Lerp(midFogColor, startFogColor, min / 60);
        }
    }

    IEnumerator AmbientToNight() {
        while(RenderSettings.ambientIntensity > 0.5f) {
            RenderSettings.ambientIntensity -= 0.005f;
            yield return new WaitForSeconds(1.0f / timeFactor);
        }
    }

    IEnumerator SunToNight() {
        yield return new WaitForSeconds(30 / timeFactor);
        while (sunObj.GetComponent<Light>().intensity > 0) {
            sunObj.GetComponent<Light>().intensity -= 0.01f;
            yield return new WaitForSeconds(1.0f / timeFactor);
        }
    }

    IEnumerator FogToNight() {
        for(float i = 0;  i < 1; i+= 0.002f) {
            RenderSettings.fogColor = Color.Lerp(startFogColor, endFogColor, i);
            yield return new WaitForSeconds(0.1f / timeFactor);
        }
    }

    IEnumerator FogDensToNight() {
        while (RenderSettings.fogDensity < 0.02f) {
            RenderSettings.fogDensity += 0.001f;
            yield return new WaitForSeconds(1.0f / timeFactor);
        }
    }

    IEnumerator SkyToNight() {
        for (float i = 0; i < 1; i += 0.01f) {
            mainCamera.GetComponent<Camera>().backgroundColor = Color.Lerp(startCamColor, endCamColor, i);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void NewSurvivedTime() {
        GetComponent<PlayerParams>().NewSurvivedTime(survivedDays, survivedHrs);
    }
}
