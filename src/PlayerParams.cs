/*
 * Tracks a first-person player's survival stats, money, wanted level and car or house state, and
 * runs the sleep and death sequences. Each frame Update drains the four needs, damages or
 * regenerates health, then UpdateGUI scales the bar images and clamps every stat to 0..100. When
 * health reaches zero, Damage or Update starts a death path that detaches the main camera and ends
 * in CameraFade, which silences audio and loads the main menu. isSleepPrepar and isDead act as
 * shared locks so the N key and a second death path cannot start while a camera move or death is
 * in progress.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class PlayerParams : MonoBehaviour {

	/// <summary>
	/// Found by tag in Start; most methods dereference these, so both tagged objects must exist in
	/// the scene.
	/// </summary>
	private GameObject player;
	private GameObject mainCamera;
	public GameObject prisonDoor;
	private GameObject carDoor;
	public GameObject handsNormal;
	public Transform firstSpawn;
	public Transform prisonSpawn;
	public Transform startCamPos;
	public Transform node1;
	public Transform node2;
	public AudioSource prisonAudio;

	private int survivedHrs;
	private int survivedDays;
	public float playerHealth;
	public float playerHeat;
	public float playerHunger;
	public float playerThirst;
	public float playerSleepiness;
	/// <summary>
	/// WantedUp resets this to 50 on every call.
	/// </summary>
	private float wantedTimer;

	private int prisonTime;

	public int playerMoney;
	/// <summary>
	/// Derived from wantedPoints inside WantedUp; nothing else here changes it after Start.
	/// </summary>
	private int wantedLevel;
	private int wantedPoints;
	/// <summary>
	/// Raised by NewCop and lowered by SpawnedCop, so it counts pending cops rather than live ones.
	/// </summary>
	private int maxCops;
	/// <summary>
	/// Counter rather than a bool, so overlapping house triggers keep the player inside until the
	/// last one is left.
	/// </summary>
	private int houseTriggers;

	public AudioClip prisonOpen;
	public Text healthText;
	public Text wantedText;
	public Text moneyText;
	public Text prisonText;
	public Text survivedTime;
	public Image healthLine;
	public Image heatLine;
	public Image hungerLine;
	public Image thirstLine;
	public Image sleepinessLine;
	private bool isCopsTimer;
	public bool isInCar;
	private bool isInHouse;
	public bool isSleep;
	/// <summary>
	/// True while a sleep, wake or death camera move runs; Update ignores the N key and the
	/// zero-health branch while it is set.
	/// </summary>
	private bool isSleepPrepar;
	public bool isDead;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");

		playerHealth = 100;
		playerHeat = 64;
		playerHunger = 80;
		playerThirst = 92;
		playerSleepiness = 70;

		wantedTimer = 0;

		playerMoney = 100;
		wantedLevel = 0;
		wantedPoints = 0;

		prisonTime = 0;

		maxCops = 0;

		UpdateSurvivedTime();

		// Saved money for levels 1 to 3 replaces the default of 100. A missing PlayerPrefs key
		// keeps the default.
		switch (Global.curLevel) {
		case 1:
			playerMoney = PlayerPrefs.GetInt ("1_PlayerMoney", playerMoney);
			break;
		case 2:
			playerMoney = PlayerPrefs.GetInt ("2_PlayerMoney", playerMoney);
			break;
		case 3:
			playerMoney = PlayerPrefs.GetInt ("3_PlayerMoney", playerMoney);
			break;
		}


	}
	
	// Update is called once per frame
	void Update () {

		if (playerHeat > 0)
		{
			// Drain rates per second are heat 0.4, hunger 0.25, thirst 0.5, sleepiness 0.1, so
			// from the Start values heat empties after 160 s, thirst after 184 s, hunger after 320
			// s and sleepiness after 700 s. A frame can push a value just below 0; UpdateGUI
			// clamps it later in the same frame.
			playerHeat -= 40.0f/100f * Time.deltaTime;
		}
		if (playerHunger > 0)
		{
			playerHunger -= 25.0f/100f * Time.deltaTime;
		}
		if (playerThirst > 0)
		{
			playerThirst -= 50.0f/100f * Time.deltaTime;
		}
		if (playerSleepiness > 0)
		{
			playerSleepiness -= 10.0f/100f * Time.deltaTime;
		}
		if (playerHealth > 0){
			// Any empty need drains 1 health per second, so from 100 the player dies 100 s after
			// thirst runs out; otherwise health regenerates 0.5 per second up to 100.
			if (playerHeat <= 0 || playerHunger <= 0 || playerThirst <= 0 || playerSleepiness <= 0)
			{
				playerHealth -= 1.0f * Time.deltaTime;
			}
			else
			{
				if (playerHealth < 100)
				{
					playerHealth += 0.5f * Time.deltaTime;
				}
			}
		}
		else
		{
			
			// This branch runs every frame while health is zero, so each death coroutine sets
			// isDead at once to keep it from being started again.
			if (!isSleepPrepar && !isDead)
			{
				if (isSleep)
				{
					StartCoroutine(SleepingDeath());
				}
				else
				{
					StartCoroutine(SimpleDeath());
				}
			}
		}



		UpdateGUI ();

		// N toggles sleep; it is ignored while the Pause component on this object is paused, after
		// death, or during a camera move.
		if((Input.GetKeyDown(KeyCode.N)) && !GetComponent<Pause>().isPause  && !isDead && !isSleepPrepar)
		{
			
			if (isSleep)
			{
				StartCoroutine(FromSleep());
			}
			else
			{
				StartCoroutine(ToSleep());
			}
			
			
		}
		if (isSleep)
		{
			// Net gain while asleep is 0.3 − 0.1 = 0.2 per second, so sleepiness refills from 0 to
			// 100 in 500 s.
			playerSleepiness += 0.3f * Time.deltaTime;
		}
		
	}

	void FixedUpdate()
	{
	}
	public void Damage(float damage, Vector3 hitForce)
	{
		if (playerHealth > 0){
			// The int overload of Random.Range excludes its upper bound, so a 20-point hit removes
			// between 15 and 24 health.
			playerHealth -= damage + Random.Range (-5, 5);
			// Death by damage turns the camera into a free rigidbody flung by hitForce × 500 with
			// a random impulse spin; setting isDead here keeps Update from also starting
			// SimpleDeath.
			if (playerHealth <= 0)
			{
				playerHealth = 0;
				isDead = true;
				GetComponent<Weapons>().ChangeWeapon(0);
				player.GetComponent<FirstPersonController>().enabled = false;
				mainCamera.transform.parent = null;
				mainCamera.GetComponent<BoxCollider>().isTrigger = false;
				mainCamera.GetComponent<Rigidbody>().isKinematic = false;
				mainCamera.GetComponent<Rigidbody>().AddForce(hitForce * 500);
				mainCamera.GetComponent<Rigidbody>().AddTorque(Random.Range (2f, 5f), Random.Range (2f, 5f), Random.Range (2f, 5f), ForceMode.Impulse);
				StartCoroutine(CameraFade());
			}
		}
		


		healthText.text = Mathf.Round(playerHealth) + "%";
	}
	private IEnumerator CameraFade()
	{
		GetComponent<ScreenFade>().FadeIn();
		// Twenty steps of 0.05 every 0.25 s take AudioListener.volume from 1 to 0 over 5 s, and
		// the scene changes 3 s later.
		int j = 20;
		while (j > 0)
		{
			AudioListener.volume -= 0.05f;
			j--;
			yield return new WaitForSeconds(0.25f);
		}
		
		yield return new WaitForSeconds(3f);
		Application.LoadLevel("MainMenu");
	}
	public void GetMoney(int money)
	{
		playerMoney += money;
	}
	/// <summary>
	/// Points accumulate and map to levels: ≤0 → 0, 1–10 → 1, 11–30 → 2, 31–80 → 3, 81–200 → 4;
	/// above 200 the level stays as it was. Example: 5 then 8 points give 13, level 2. Negative
	/// points can lower the level.
	/// </summary>
	public void WantedUp(int points)
	{
		wantedPoints += points;
		wantedTimer = 50;
		if (wantedPoints <= 0)
		{
			wantedLevel = 0;
		}
		if (wantedPoints > 0 && wantedPoints <= 10)
		{
			wantedLevel = 1;
		}
		if (wantedPoints > 10 && wantedPoints <= 30)
		{
			wantedLevel = 2;
		}
		if (wantedPoints > 30 && wantedPoints <= 80)
		{
			wantedLevel = 3;
		}
		if (wantedPoints > 80 && wantedPoints <= 200)
		{
			wantedLevel = 4;
		}
	}

	/// <summary>
	/// Maps the wanted level to a target cop count; any level without a case, including 0, needs
	/// none.
	/// </summary>
	int NeedCops()
	{
		int need = 0;
		switch (wantedLevel)
		{
		case 1:
			need = 1;
			break;
		case 2:
			need = 3;
			break;
		case 3:
			need = 7;
			break;
		case 4:
			need = 12;
			break;
		case 5:
			need = 52;
			break;
		}
		return need;
	}
	/// <summary>
	/// peopleType 3 marks a cop; dead cops are kept. Every object tagged "People" must carry a
	/// People component or GetComponent returns null here.
	/// </summary>
	void ClearAllCops()
	{
		GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");

		for(int i = 0; i < peoples.Length; i++)
		{
			if (peoples[i].GetComponent<People>().peopleType == 3 && !peoples[i].GetComponent<People>().GetIsDead())
			{
				Destroy(peoples[i]);
			}
		}
	}
	private int CopsCount()
	{
		int count = 0;
		GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
		
		for(int i = 0; i < peoples.Length; i++)
		{
			if (peoples[i].GetComponent<People>().peopleType == 3 && !peoples[i].GetComponent<People>().GetIsDead())
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The one-frame wait delays the search; unlike CopsCount, this also calls CopToMe on dead
	/// cops.
	/// </summary>
	private IEnumerator AllCopsToMe()
	{
		yield return null;
		GameObject[] peoples = GameObject.FindGameObjectsWithTag("People");
		for(int i = 0; i < peoples.Length; i++)
		{
			if (peoples[i].GetComponent<People>().peopleType == 3)
			{
				peoples[i].GetComponent<People>().CopToMe();
			}
		}
	}



	public int GetWantedLevel()
	{
		return wantedLevel;
	}



	private IEnumerator CopsSpawnTimer()
	{
		yield return new WaitForSeconds(5f);
		isCopsTimer = false;
	}

	public void NewCop()
	{
		maxCops += 1;
	}
	public void SpawnedCop()
	{
		maxCops -= 1;
	}
	/// <summary>
	/// Random.Range(72, 120) yields 72–119, and the loop counts down to 0 inclusive at 0.25 s per
	/// step, so the door opens after about 18–30 s.
	/// </summary>
	private IEnumerator PrisonTimer()
	{
		prisonDoor.GetComponent<Door>().LockDoor();

		prisonTime = Random.Range(72, 120);
		for (int i = prisonTime; i >=0; i--)
		{
			prisonText.text = Mathf.Round (i) + " Days";
			yield return new WaitForSeconds(0.25f);
		}
		prisonAudio.PlayOneShot(prisonOpen, 1f);
		prisonDoor.GetComponent<Door>().UnlockDoor();
	}
	/// <summary>
	/// On exit the stored door is cleared whatever doorObj was passed.
	/// </summary>
	public void SetInCar(bool isCar, GameObject doorObj)
	{
		isInCar = isCar;
		carDoor = doorObj;
		if (!isCar)
		{
			carDoor = null;
		}
	}
	public bool GetInCar()
	{
		return isInCar;
	}
	/// <summary>
	/// Reads health, not the isDead flag, so it turns true the moment health hits 0, before any
	/// death coroutine has set isDead.
	/// </summary>
	public bool IsDead()
	{
		if (playerHealth > 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	/// <summary>
	/// GetInHouse reads houseTriggers, not this flag.
	/// </summary>
	public void SetInHouse(bool isHouse)
	{
		isInHouse = isHouse;
	}
	public bool GetInHouse()
	{
		if (houseTriggers > 0)
		{
			return true;
		}
		else 
		{
			return false;
		}

	}
	/// <summary>
	/// Enter and exit calls must be balanced; an extra exit leaves the count negative and
	/// GetInHouse false until it climbs back above zero.
	/// </summary>
	public void UpdateHouseTriggers(bool isHouse)
	{
		if (isHouse)
		{
			houseTriggers += 1;
		}
		else
		{
			houseTriggers -= 1;
		}
	}
	public void UpdateSurvivedTime()
	{
		survivedTime.text = "You survived: " + survivedDays.ToString() + " Days " + survivedHrs.ToString() + " Hours";
	}
	public void NewSurvivedTime(int days, int hrs)
	{
		survivedDays = days;
		survivedHrs = hrs;
		UpdateSurvivedTime();
	}

	public void UpdateGUI ()
	{
		// Bar scale is the rounded value over 100, e.g. health 57.6 → 58 → 0.58 width.
		healthLine.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Round(playerHealth) / 100, 1, 1);
		heatLine.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Round(playerHeat) / 100, 1, 1);
		hungerLine.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Round(playerHunger) / 100, 1, 1);
		thirstLine.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Round(playerThirst) / 100, 1, 1);
		sleepinessLine.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Round(playerSleepiness) / 100, 1, 1);

		// Clamping to 0..100 is what stops the needs at exactly 0, which the <= 0 checks in Update
		// rely on.
		if (playerHeat < 0)
		{
			playerHeat = 0;
		}
		if (playerHeat > 100)
		{
			playerHeat = 100;
		}
		if (playerHunger < 0)
		{
			playerHunger = 0;
		}
		if (playerHunger > 100)
		{
			playerHunger = 100;
		}
		if (playerThirst < 0)
		{
			playerThirst = 0;
		}
		if (playerThirst > 100)
		{
			playerThirst = 100;
		}
		if (playerSleepiness < 0)
		{
			playerSleepiness = 0;
		}
		if (playerSleepiness > 100)
		{
			playerSleepiness = 100;
		}

		if (playerHealth < 0)
		{
			playerHealth = 0;
		}
		if (playerHealth > 100)
		{
			playerHealth = 100;
		}
	}

	/// <summary>
	/// Frame-rate scaled, so calling it every frame adds 1 heat per second, a net +0.6 against the
	/// 0.4 drain.
	/// </summary>
	public void HeatUp()
	{
		playerHeat += 1.0f * Time.deltaTime;
	}
	/// <summary>
	/// isSleep is set first, so sleepiness starts refilling during the move. MoveTowards clamps to
	/// its target, so each loop ends once the camera reaches node1 (0.7 units/s) and then node2
	/// (0.8 units/s) exactly. The lock stays set for 1 s more.
	/// </summary>
	private IEnumerator ToSleep()
	{
		isSleep = true;
		isSleepPrepar = true;
		GetComponent<Weapons>().ChangeWeapon(0);
		player.GetComponent<FirstPersonController>().enabled = false;
		mainCamera.transform.parent = null;
		mainCamera.GetComponent<Toggler>().enabled = false;
		handsNormal.GetComponent<Animator>().SetBool("isSleep", true);

		while (mainCamera.transform.position != node1.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, node1.transform.position, Time.deltaTime * 0.7f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, node1.transform.rotation, 2f * Time.deltaTime);
			yield return null;
		}
		while (mainCamera.transform.position != node2.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, node2.transform.position, Time.deltaTime * 0.8f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, node2.transform.rotation, 2.5f * Time.deltaTime);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		isSleepPrepar = false;

	}
	/// <summary>
	/// Retraces node2 and then startCamPos before reparenting the camera and re-enabling movement;
	/// isSleep stays true until the camera is back, so sleepiness keeps refilling on the way.
	/// </summary>
	private IEnumerator FromSleep()
	{
		isSleepPrepar = true;
		handsNormal.GetComponent<Animator>().SetBool("isSleep", false);
		
		while (mainCamera.transform.position != node2.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, node2.transform.position, Time.deltaTime * 0.8f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, node2.transform.rotation, 2.5f * Time.deltaTime);
			yield return null;
		}
		while (mainCamera.transform.position != startCamPos.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, startCamPos.transform.position, Time.deltaTime * 0.7f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, startCamPos.transform.rotation, 2f * Time.deltaTime);
			yield return null;
		}
		mainCamera.transform.parent = player.transform;
		player.GetComponent<FirstPersonController>().enabled = true;
		mainCamera.GetComponent<Toggler>().enabled = true;
		isSleep = false;
		yield return new WaitForSeconds(1f);
		isSleepPrepar = false;
	}


	/// <summary>
	/// Same camera path as ToSleep but with the death animation; isSleepPrepar blocks the N key
	/// until the fade starts.
	/// </summary>
	private IEnumerator SimpleDeath()
	{
		isDead =  true;
		isSleepPrepar = true;
		GetComponent<Weapons>().ChangeWeapon(0);
		player.GetComponent<FirstPersonController>().enabled = false;
		mainCamera.transform.parent = null;
		mainCamera.GetComponent<Toggler>().enabled = false;
		handsNormal.GetComponent<Animator>().SetBool("isDeath", true);
		
		while (mainCamera.transform.position != node1.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, node1.transform.position, Time.deltaTime * 0.7f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, node1.transform.rotation, 2f * Time.deltaTime);
			yield return null;
		}
		while (mainCamera.transform.position != node2.transform.position)
		{
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, node2.transform.position, Time.deltaTime * 0.8f);
			mainCamera.transform.localRotation = Quaternion.Lerp(mainCamera.transform.localRotation, node2.transform.rotation, 2.5f * Time.deltaTime);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		isSleepPrepar = false;
		StartCoroutine(CameraFade());
	}
	/// <summary>
	/// Reached only when health runs out while asleep; it does not move the camera, and the fade
	/// starts after 1 s.
	/// </summary>
	private IEnumerator SleepingDeath()
	{
		isDead = true;
		player.GetComponent<FirstPersonController>().enabled = false;
		mainCamera.transform.parent = null;
		mainCamera.GetComponent<Toggler>().enabled = false;
		
		yield return new WaitForSeconds(1f);
		StartCoroutine(CameraFade());
	}

}
