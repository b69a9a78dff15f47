using UnityEngine;

/// <summary>
/// The weapons under the camera, by weapon number: 0 hands, 2 revolver, 3 AK, 4 shotgun, 5 knife,
/// 6 pistol, 7 ball, 9 bottle, 10 toy pistol, 13 matches; the other entries stay empty. Only
/// owned weapons can be taken in hand, and the hands are always owned.
/// </summary>
public class Weapons : MonoBehaviour {
    public GameObject[] weapons;
    public bool isInfinity;
    bool[] isOwned;
    int currentWeapon;

    void Start() {
        isOwned = new bool[weapons.Length];
        isOwned[0] = true;
        ChangeWeapon(0);
    }

    void Update() {
        // The mouse wheel steps to the next or previous owned weapon.
        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0 && !GetComponent<Pause>().isPause) {
            int weap = currentWeapon;
            do {
                weap = (weap + (wheel > 0 ? 1 : weapons.Length - 1)) % weapons.Length;
            } while (!isOwned[weap]);
            ChangeWeapon(weap);
        }
    }

    public void AddWeapon(int weap) {
        isOwned[weap] = true;
    }

    /// <summary>
    /// A removed weapon that is in hand goes back to the hands.
    /// </summary>
    public void RemoveWeapon(int weap) {
        isOwned[weap] = false;
        if (currentWeapon == weap) {
            ChangeWeapon(0);
        }
    }

    public void ChangeWeapon(int weap) {
        if (isOwned[weap]) {
            currentWeapon = weap;
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i] != null) {
                    weapons[i].SetActive(i == weap);
                }
            }
        }
    }

    public bool IsInfinity() {
        return isInfinity;
    }
}
