/*
 * Handles one firearm: Update reads the mouse and R key, Shot spends a round and raycasts through
 * everything ahead, and weapMode gates firing and reloading. A shot sets weapMode to 2 until
 * ShotDelay ends, a reload sets it to 3 until ReloadEnd moves rounds from the reserve into the
 * magazine, and the small sound methods play the clip for each reload step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
    GameObject gameScripts;
    GameObject player;
    GameObject mainCamera;
    public GameObject blood;
    public GameObject hitParticle;
    public bool isAutomatic;
    public bool isSniper;
    public AudioClip shot;
    public AudioClip trigger;
    public AudioClip magazineOut;
    public AudioClip magazineIn;
    public AudioClip revolverOpen;
    public AudioClip revolverReload;
    public AudioClip pumpIn;
    public AudioClip pumpOut;
    public AudioClip insertShell;

    public int ammoAll;
    public int ammoAllMax;
    public int ammoNow;
    public int ammoNowMax;
    public int gunPower;
    /// <summary>
    /// 0 means ready, 2 is the post-shot cooldown and 3 a reload in progress; only 0 lets the gun
    /// fire or start a reload.
    /// </summary>
    int weapMode = 0;

    public float secondsDelay = 0.1f;
    float seconds;

    RaycastHit gunHit;
    Ray gunRay;
    public Text ammoText;

    // Start is called before the first frame update
    void Start() {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("Player");
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
    }

    private void FixedUpdate() {
        // When Weapons reports infinity the ammo text is left as it is.
        if (!gameScripts.GetComponent<Weapons>().IsInfinity()) {
            ammoText.text = ammoNow.ToString() + " / " + ammoAll.ToString();
        }
    }

    // Update is called once per frame
    void Update() {
        if(weapMode == 0) {
            if (!gameScripts.GetComponent<Pause>().isPause) {
                if (isAutomatic) {
                    // Automatic guns call Shot every frame the button is held, but ShotDelay
                    // blocks this branch for secondsDelay, so the default 0.1 gives about ten
                    // shots per second.
                    if (Input.GetKey(KeyCode.Mouse0)) {
                        Shot();
                    }
                } else {
                    if (Input.GetKeyDown(KeyCode.Mouse0)) {
                        Shot();
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.R) && weapMode == 0 && ammoNow < ammoNowMax && ammoAll > 0) {
            ReloadStart();
        }
    }

    void Shot() {
        if (seconds == 0) {
            if (ammoNow > 0) {
                ammoNow--;
                StartCoroutine(ShotAnim());
                GetComponent<AudioSource>().PlayOneShot(shot, 1.0f);

                // Ray normalizes its direction, so the *100 has no effect and the 100 passed to
                // RaycastAll is the real range. RaycastAll returns every collider on the line in
                // no guaranteed order, so one shot affects all of them.
                gunRay = new Ray(mainCamera.transform.position, mainCamera.transform.TransformDirection(Vector3.forward) * 100);
                RaycastHit[] hits = Physics.RaycastAll(gunRay, 100);
                foreach(RaycastHit hit in hits) {
                    if (hit.transform.GetComponent<HitBox>()) {
                        Instantiate(blood, hit.point, Quaternion.Euler(270, 0, 0));
                        hit.transform.GetComponent<HitBox>().HitMe(gunPower * 2, true, player);
                    }

                    if (hit.collider.tag == "GlassPiece") {
                        // A hit shard reveals every renderer under its grandparent, frees the
                        // rigidbodies under its parent and hides the grandparent's own renderer,
                        // so each GlassPiece needs two parent levels.
                        Renderer[] glass = hit.collider.gameObject.transform.parent.transform.parent.GetComponentsInChildren<Renderer>();
                        foreach (Renderer glassone in glass) {
                            glassone.enabled = true;
                        }

                        Rigidbody[] glassRigid = hit.collider.gameObject.transform.parent.GetComponentsInChildren<Rigidbody>();
                        foreach (Rigidbody glassoneRigid in glassRigid) {
                            glassoneRigid.isKinematic = false;
                        }

                        if(hit.collider.gameObject.transform.parent.transform.parent.GetComponent<Renderer>()) {
                            hit.collider.gameObject.transform.parent.transform.parent.GetComponent<Renderer>().enabled = false;
                        }
                    }

                    // Impact particles face along the surface normal and are skipped for hit boxes
                    // and for objects tagged People.
                    if(!hit.transform.GetComponent<HitBox>() && hit.collider.tag != "People") {
                        Instantiate(hitParticle, hit.point, Quaternion.LookRotation(hit.normal));
                    }

                    if(hit.transform.GetComponent<Rigidbody>()) {
                        hit.transform.GetComponent<Rigidbody>().AddForce(gunRay.direction * 2000);
                    }
                }

                StartCoroutine(ShotDelay());
                gameScripts.GetComponent<TestRecoil>().ShotRecoil();


            } else {
                // With an empty magazine only a fresh press clicks, so holding an automatic does
                // not repeat the sound.
                if (Input.GetKeyDown(KeyCode.Mouse0)) {
                    GetComponent<AudioSource>().PlayOneShot(trigger, 1.0f);
                }
            }
        }
    }

    IEnumerator ShotAnim() {
        // The bool is true for exactly one frame, which the Animator sees as a one-off pulse.
        GetComponent<Animator>().SetBool("isShot", true);
        yield return null;
        GetComponent<Animator>().SetBool("isShot", false);
    }

    IEnumerator ShotDelay() {
        weapMode = 2;
        yield return new WaitForSeconds(secondsDelay);
        seconds = 0;
        weapMode = 0;
    }

    void ReloadStart() {
        weapMode = 3;
        GetComponent<Animator>().SetBool("isReload", true);
    }
    void ReloadEnd() {
        // Moves rounds one at a time until the magazine is full or the reserve is empty: ammoNow
        // 3, ammoNowMax 7 and ammoAll 2 end at 5 and 0.
        while(ammoAll > 0 && ammoNow < ammoNowMax) {
            ammoNow++;
            ammoAll--;
        }

        GetComponent<Animator>().SetBool("isReload", false);
        weapMode = 0;
    }

    void MagazineOut() {
        GetComponent<AudioSource>().PlayOneShot(magazineOut, 0.5f);
    }
    void MagazineIn() {
        GetComponent<AudioSource>().PlayOneShot(magazineIn, 0.5f);
    }
    void RevolverOpen() {
        GetComponent<AudioSource>().PlayOneShot(revolverOpen, 1.2f);
    }
    void RevolverReload() {
        GetComponent<AudioSource>().PlayOneShot(revolverReload, 1f);
    }
    void PumpIn() {
        GetComponent<AudioSource>().PlayOneShot(pumpIn, 1f);
    }
    void PumpOut() {
        GetComponent<AudioSource>().PlayOneShot(pumpOut, 1f);
    }
    void InsertShell() {
        GetComponent<AudioSource>().PlayOneShot(insertShell, 1f);
    }
}
