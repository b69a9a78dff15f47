/*
 * Bobs the held weapon while a movement key is down, at twice the speed and four times the
 * amplitude while LeftShift is held, and otherwise eases it back to the local position saved in
 * Start. Releasing LeftShift starts PosToInit, which sets isToInit to suppress the bob until the
 * weapon is back in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunShake : MonoBehaviour {
    Vector3 initPos;
    float amp_x = 0.1f;
    float amp_y = 0.1f;
    float amp_x_speed = 5.0f;
    float amp_y_speed = 10.0f;
    bool isToInit = false;

    // Start is called before the first frame update
    void Start() {
        initPos = gameObject.transform.localPosition;
    }

    // Update is called once per frame
    void Update() {
        ShakeGun();
        if(Input.GetKeyUp(KeyCode.LeftShift)) {
            StartCoroutine(PosToInit());
        }
    }

    void ShakeGun() {
        if(Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("a") || Input.GetKey("d")) {
            if(!isToInit) {
                if (Input.GetKey(KeyCode.LeftShift)) {
                    // Translate moves in local space by a per-frame amount that follows a sine, so
                    // the weapon sways back and forth instead of drifting.
                    transform.Translate(Vector3.right * Time.deltaTime * (amp_x * 4) * Mathf.Sin(Time.time * amp_x_speed * 2));
                    transform.Translate(Vector3.up * Time.deltaTime * (amp_y * 4) * (Mathf.Cos(Time.time * amp_y_speed * 2)/2));
                } else {
                    transform.Translate(Vector3.right * Time.deltaTime * amp_x * Mathf.Sin(Time.time * amp_x_speed));
                    transform.Translate(Vector3.up * Time.deltaTime * amp_y * (Mathf.Cos(Time.time * amp_y_speed)/2));
                }
                return;
            }
        }
        gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, initPos, Time.deltaTime * 5);
    }

    IEnumerator PosToInit() {
        isToInit = true;
        float i = 0;
        while(gameObject.transform.localPosition != initPos) {
            gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, initPos, i);
            // Lerp clamps t at 1, so after about ten steps the position lands exactly on initPos
            // and the loop ends.
            i += 0.1f;
            yield return new WaitForSeconds(0.01f);
        }
        isToInit = false;
    }
}
