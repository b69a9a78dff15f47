/*
 * Creates every object of the game world in one pass of Build, which Session calls right after
 * Engine.Reset. Small helpers make objects, colliders, bodies, animators, UI elements and pickups,
 * and Build then wires the public fields that the game's components read. Shared pieces are made
 * once and handed to each component that needs them: the Scripts object, the weapons array, the
 * ammo text and the template pickups. Later code finds many of these objects by the names and tags
 * given here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the game's scene as a scene file would hold it: the objects, their components and the
/// wiring of their public fields. Things stand in a row along x at z = 0, so that walking up to
/// one (goto) leaves the others out of reach.
/// </summary>
static class Scene
{
    /// <summary>
    /// Creates the object with its components and tag, then parents it before setting
    /// localPosition, so x, y, z are an offset from the parent, or world coordinates when parent is
    /// null; the CamPos child at (0, 0.6, 0) under the unrotated, unscaled player at (0, 1, -8)
    /// ends up at (0, 1.6, -8).
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged", params Type[] components)
    {
        var g = new GameObject(name, components) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// A cube collider: all three sides get the same size.
    /// </summary>
    static void Box(GameObject g, float size) => Box(g, new Vector3(size, size, size));

    /// <summary>
    /// With isTrigger true the box reports overlaps instead of blocking, which the house, garage
    /// and camera boxes use.
    /// </summary>
    static void Box(GameObject g, Vector3 size, bool isTrigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
    }

    /// <summary>
    /// A kinematic body is moved only by code; the ball prefab and the bowling pins pass false so
    /// physics moves them.
    /// </summary>
    static Rigidbody Body(GameObject g, bool isKinematic)
    {
        var body = g.AddComponent<Rigidbody>();
        body.isKinematic = isKinematic;
        return body;
    }

    /// <summary>
    /// Each tuple names an animator parameter, the method to call and its delay in seconds, all
    /// passed to Engine.AddAnimationEvent; a gun's reload, for example, registers three events on
    /// isReload at 0.3, 1.2 and 1.5 seconds.
    /// </summary>
    static Animator Anim(GameObject g, params (string parameter, string method, float delay)[] events)
    {
        var animator = g.AddComponent<Animator>();
        foreach (var e in events) Engine.AddAnimationEvent(animator, e.parameter, e.method, e.delay);
        return animator;
    }

    /// <summary>
    /// UI elements get a RectTransform alongside the requested component; a null parent leaves them
    /// at the root, as the HUD texts and bars are.
    /// </summary>
    static T Ui<T>(string name, Transform parent) where T : Component
    {
        var g = new GameObject(name, typeof(RectTransform), typeof(T));
        g.transform.parent = parent;
        return g.GetComponent<T>();
    }

    /// <summary>
    /// Session's click command finds buttons by the names given here.
    /// </summary>
    static Button Button(string name, Transform parent, Action onClick)
    {
        var button = Ui<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name) => new AudioClip(name);

    /// <summary>
    /// Pickups stand 1 up at z 0 with a 0.3 cube and an Element holding itemID and amount; the ones
    /// made as prefabs are the templates that Inventory and Searching receive, while the rest lie
    /// in the world.
    /// </summary>
    static GameObject Pickup(string name, int itemID, int amount, float x, bool isPrefab)
    {
        GameObject g = Obj(name, x, 1, 0);
        Box(g, 0.3f);
        g.AddComponent<Element>().itemID = itemID;
        g.GetComponent<Element>().amount = amount;
        if (isPrefab) Engine.MakePrefab(g);
        return g;
    }

    /// <summary>
    /// An empty object at the origin registered as a prefab, for effects and thrown objects that
    /// other components spawn.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject g = Obj(name, 0, 0, 0);
        Engine.MakePrefab(g);
        return g;
    }

    /// <summary>A character: the root tagged People, a hit box body and a fist with a TriggerBox.</summary>
    static void Person(string name, int peopleType, float x)
    {
        // The root gets an animator with no events; peopleType and the fist's TriggerBox go on the
        // People component, which is added only after both children exist.
        GameObject root = Obj(name, x, 1, 0, null, "People");
        Anim(root);
        // The body child carries a HitBox with factor 0.8, a 0.6 by 1.8 by 0.4 box and a kinematic
        // body.
        GameObject body = Obj(name + "Body", 0, 0, 0, root.transform, "HitBox", typeof(HitBox), typeof(CharacterJoint));
        body.GetComponent<HitBox>().hitBoxFactor = 0.8f;
        Box(body, new Vector3(0.6f, 1.8f, 0.4f));
        Body(body, true);
        // The fist sits 0.5 up and 0.6 ahead of the root, with two punch clips on its TriggerBox.
        GameObject fist = Obj(name + "Fist", 0, 0.5f, 0.6f, root.transform, "Untagged", typeof(TriggerBox), typeof(AudioSource));
        fist.GetComponent<TriggerBox>().punches = new[] { Clip("Punch1"), Clip("Punch2") };
        People people = root.AddComponent<People>();
        people.peopleType = peopleType;
        people.triggerBox = fist.GetComponent<TriggerBox>();
    }

    /// <summary>
    /// The pickups, prefabs, camera, ammo text and weapons are made first because the wiring
    /// further down hands them to components.
    /// </summary>
    public static void Build()
    {
        // The item database is found by its tag.
        new GameObject("ItemDatabase", typeof(ItemDatabase)).tag = "ItemDatabase";

        // Template pickups with item IDs 0 to 4, each of amount 1; all of them stand at x 0.
        GameObject pickupBurger = Pickup("Burger", 0, 1, 0, true), pickupMilk = Pickup("Milk", 1, 1, 0, true), pickupBanana = Pickup("Banana", 2, 1, 0, true),
            pickupSoda = Pickup("Soda", 3, 1, 0, true), pickupMatches = Pickup("Matches", 4, 1, 0, true);
        GameObject fire = Prefab("Fire"), blood = Prefab("Blood"), impact = Prefab("Impact"), ball = Prefab("Ball");
        // The ball prefab gets a 0.2 cube and a non-kinematic body, so its copies fall and roll.
        Box(ball, 0.2f);
        Body(ball, false);

        // The player, the camera and the weapons under it, by weapon number.
        GameObject player = Obj("Player", 0, 1, -8, null, "Player", typeof(FirstPersonController));
        // The player starts at z -8, off the row at z 0, with a 0.6 by 2 by 0.6 box and a
        // kinematic body.
        Box(player, new Vector3(0.6f, 2, 0.6f));
        Body(player, true);
        GameObject camPos = Obj("CamPos", 0, 0.6f, 0, player.transform);
        // The main camera, found by its MainCamera tag, carries the Toggler whose Hint texture
        // Session.Status watches for, and three image effects that start disabled.
        GameObject cam = Obj("MainCamera", 0, 0.6f, 0, player.transform, "MainCamera", typeof(Camera), typeof(Toggler), typeof(Blur), typeof(MotionBlur), typeof(VignetteAndChromaticAberration));
        cam.GetComponent<Toggler>().toggler = new Texture2D(32, 32) { name = "Hint" };
        cam.GetComponent<Blur>().enabled = cam.GetComponent<MotionBlur>().enabled = cam.GetComponent<VignetteAndChromaticAberration>().enabled = false;
        // The camera gets its own small trigger box and a kinematic body.
        Box(cam, new Vector3(0.3f, 0.3f, 0.3f), true);
        Body(cam, true);

        // A single ammo label, shared by both guns and the ball hands.
        Text ammoText = Ui<Text>("AmmoText", null);
        // Indexed by weapon number, so slots 1, 4 to 6, 8, 11 and 12 stay null; Status skips the
        // nulls when it looks for the active weapon.
        var weapons = new GameObject[14];
        // Puts each weapon ahead of and below the camera with an AudioSource, stores it at its
        // number and leaves only number 0, the hands, active.
        GameObject Weapon(int number, string name, params Type[] components)
        {
            GameObject w = Obj(name, 0.3f, -0.3f, 0.5f, cam.transform, "Untagged", components);
            w.AddComponent<AudioSource>();
            w.SetActive(number == 0);
            return weapons[number] = w;
        }
        Hand hand = Weapon(0, "Hands", typeof(Hand)).GetComponent<Hand>();
        Anim(hand.gameObject, ("isSlap", "PlaySlap", 0.3f));
        hand.slap = Clip("Slap");
        hand.attack = Clip("Attack");
        // Bare hands deal 10 damage.
        hand.damage = 10;
        // Each tuple gives the weapon number, name, power, rounds loaded, spare rounds, seconds
        // between shots and the two reload clip names; revolver 2 holds 6 with 12 spare, and AK 3
        // holds 30 with 60 spare and fires every 0.1 seconds.
        foreach (var (number, name, power, now, all, delay, reloadOut, reloadIn) in new[] { (2, "HandRevolver", 25, 6, 12, 0.3f, "RevolverOpen", "RevolverReload"), (3, "HandAK", 15, 30, 60, 0.1f, "MagazineOut", "MagazineIn") }) {
            Gun gun = Weapon(number, name, typeof(Gun), typeof(GunShake)).GetComponent<Gun>();
            Anim(gun.gameObject, ("isReload", reloadOut, 0.3f), ("isReload", reloadIn, 1.2f), ("isReload", "ReloadEnd", 1.5f));
            // Only the AK, number 3, is automatic.
            gun.isAutomatic = number == 3;
            gun.gunPower = power;
            // Both ammo counters start at their maximum.
            gun.ammoNow = gun.ammoNowMax = now;
            gun.ammoAll = gun.ammoAllMax = all;
            gun.secondsDelay = delay;
            gun.ammoText = ammoText;
            gun.blood = blood;
            gun.hitParticle = impact;
            gun.shot = Clip("Shot");
            gun.trigger = Clip("Trigger");
            // The revolver and magazine fields get the same clips, so whichever pair a gun plays
            // is set.
            gun.revolverOpen = gun.magazineOut = Clip(reloadOut);
            gun.revolverReload = gun.magazineIn = Clip(reloadIn);
        }
        HandsBall balls = Weapon(7, "HandBalls", typeof(HandsBall)).GetComponent<HandsBall>();
        Anim(balls.gameObject, ("isDrop", "DropToy", 0.4f), ("isDrop", "RendererOn", 0.8f));
        // The ball hands start with two balls; HeldBall is the one shown in hand, and copies of
        // the ball prefab are what get spawned.
        balls.ballCount = 2;
        balls.handsToy = Obj("HeldBall", 0, 0, 0, balls.transform, "Untagged", typeof(Renderer));
        balls.newToy = ball;
        balls.ammoText = ammoText;
        HandBeer beer = Weapon(9, "HandBeer", typeof(HandBeer)).GetComponent<HandBeer>();
        Anim(beer.gameObject, ("isDrunk", "PlayDrunk", 0.3f), ("isDrunk", "PlayBurp", 1f));
        beer.drunk = Clip("Drink");
        beer.beerBurp = Clip("Burp");
        Weapon(10, "HandToyPistol", typeof(ToyPistol)).GetComponent<ToyPistol>().toyShot = Clip("ToyShot");
        // The matches get a flame object and a single match with a kinematic body.
        HandsMatches matches = Weapon(13, "HandMatches", typeof(HandsMatches)).GetComponent<HandsMatches>();
        Anim(matches.gameObject, ("isTrying", "FirstTrying", 0.3f), ("isTrying", "SecondTrying", 0.6f), ("isTrying", "AnimEnd", 1f));
        matches.fire = Obj("MatchFire", 0, 0.1f, 0, matches.transform);
        matches.oneMatch = Obj("Match", 0, 0, 0, matches.transform);
        Body(matches.oneMatch, true);
        matches.matchStrike = Clip("MatchStrike");
        matches.matchLight = Clip("MatchLight");

        // The HUD, the inventory, the search bar and the menu.
        Text Hud(string name) => Ui<Text>(name, null);
        Image Bar(string name) => Ui<Image>(name, null);
        GameObject invCanvas = Obj("InventoryCanvas", 0, 0, 0, null, "Untagged", typeof(RectTransform));
        GameObject icons = Obj("Icons", 0, 0, 0, invCanvas.transform, "Untagged", typeof(RectTransform));
        // Twenty slots named Slot0 to Slot19, each with an InvSlot, an Image and an Amount text
        // child; Session's slot command looks them up by this name.
        for (int i = 0; i < 20; i++) {
            Ui<Text>("Amount", Ui<InvSlot>("Slot" + i, icons.transform).gameObject.AddComponent<Image>().transform);
        }
        GameObject invMenu = Obj("InvMenu", 0, 0, 0, invCanvas.transform, "Untagged", typeof(RectTransform));
        GameObject progress = Obj("ProgressPanel", 0, 0, 0, null, "Untagged", typeof(RectTransform));
        GameObject menu = Obj("MenuPanel", 0, 0, 0, null, "Untagged", typeof(RectTransform));
        GameObject save = Obj("SavePanel", 0, 0, 0, null, "Untagged", typeof(RectTransform));
        // The menu and save panels start hidden; MainMenu.MenuOn and ToSave show them.
        menu.SetActive(false);
        save.SetActive(false);

        // The Scripts object holds the game-wide components and gets two AudioSources;
        // DoorTrigger, Money and Session.Status find it by its tag.
        GameObject scripts = Obj("Scripts", 0, 0, 0, null, "Scripts", typeof(PlayerParams), typeof(GameTime), typeof(Inventory), typeof(Searching), typeof(Pause),
            typeof(MainMenu), typeof(Weapons), typeof(ScreenFade), typeof(TestRecoil), typeof(AudioSource), typeof(AudioSource));
        // dayAudio is whichever AudioSource GetComponent returns; the other one is not wired here.
        AudioSource dayAudio = scripts.GetComponent<AudioSource>();
        dayAudio.volume = 0.3f;

        GameObject sun = Obj("Sun", 0, 50, 0, null, "Untagged", typeof(Light));
        // The bed at x -40 and two sleep nodes beside it, tilted 40 and -90 degrees about x, are
        // handed to PlayerParams as node1 and node2.
        GameObject bed = Obj("Bed", -40, 0.3f, 0);
        Box(bed, 0.6f);
        GameObject node1 = Obj("SleepNode1", -40, 1.2f, -0.7f), node2 = Obj("SleepNode2", -40, 0.8f, 0);
        node1.transform.rotation = Quaternion.Euler(40, 0, 0);
        node2.transform.rotation = Quaternion.Euler(-90, 0, 0);
        // The prison door stands at x 67 and is tagged Door, like the ordinary door at 64.
        GameObject prisonDoor = Obj("PrisonDoor", 67, 1, 0, null, "Door", typeof(Door));
        Box(prisonDoor, new Vector3(1, 2, 0.1f));

        PlayerParams playerParams = scripts.GetComponent<PlayerParams>();
        playerParams.prisonDoor = prisonDoor;
        playerParams.handsNormal = hand.gameObject;
        playerParams.startCamPos = camPos.transform;
        playerParams.node1 = node1.transform;
        playerParams.node2 = node2.transform;
        // The prison sounds play through the same dayAudio source.
        playerParams.prisonAudio = dayAudio;
        playerParams.prisonOpen = Clip("PrisonOpen");
        playerParams.healthText = Hud("HealthText");
        playerParams.wantedText = Hud("WantedText");
        playerParams.moneyText = Hud("MoneyText");
        playerParams.prisonText = Hud("PrisonText");
        playerParams.survivedTime = Hud("SurvivedTime");
        playerParams.healthLine = Bar("HealthLine");
        playerParams.heatLine = Bar("HeatLine");
        playerParams.hungerLine = Bar("HungerLine");
        playerParams.thirstLine = Bar("ThirstLine");
        playerParams.sleepinessLine = Bar("SleepinessLine");

        GameTime gameTime = scripts.GetComponent<GameTime>();
        gameTime.sunObj = sun;
        // Day and night audio are one and the same source.
        gameTime.dayAudio = gameTime.nightAudio = dayAudio;

        Inventory inventory = scripts.GetComponent<Inventory>();
        // Inventory gets the survived-time HUD object.
        inventory.survivedText = playerParams.survivedTime.gameObject;
        inventory.invCanvas = invCanvas;
        inventory.iconsPanel = icons;
        inventory.invMenuPanel = invMenu;
        // The three inventory menu buttons call Inventory directly, but only Use is kept in a
        // field.
        inventory.useButton = Button("Use", invMenu.transform, inventory.UseItem);
        Button("Drop", invMenu.transform, inventory.DropItem);
        Button("Back", invMenu.transform, inventory.ResetInvMenu);
        inventory.emptySlot = new Sprite { name = "EmptySlot" };
        inventory.headerText = Ui<Text>("Header", invCanvas.transform);
        inventory.eating = Clip("Eating");
        inventory.drinkingWater = Clip("DrinkingWater");

        Searching searching = scripts.GetComponent<Searching>();
        searching.progressPanel = progress;
        searching.progressLine = Ui<Image>("ProgressLine", progress.transform);
        searching.trashCan = Clip("TrashCan");
        // Inventory and Searching share the same five template pickups.
        inventory.burgerElement = searching.burgerElement = pickupBurger;
        inventory.milkElement = searching.milkElement = pickupMilk;
        inventory.bananaElement = searching.bananaElement = pickupBanana;
        inventory.sodaElement = searching.sodaElement = pickupSoda;
        inventory.matchesElement = searching.matchesElement = pickupMatches;

        MainMenu mainMenu = scripts.GetComponent<MainMenu>();
        mainMenu.menuPanel = menu;
        mainMenu.savePanel = save;
        // Both Back buttons call MenuOff, which hides both panels and ends the pause; the
        // inventory menu has a Back as well, so Session's click command picks whichever is active.
        Button("Back", menu.transform, mainMenu.MenuOff);
        Button("Back", save.transform, mainMenu.MenuOff);
        for (int slot = 1; slot <= 3; slot++) {
            // Each lambda needs its own copy of the slot: a for loop has a single variable, so
            // capturing slot directly would make all three buttons call Save(4), its value once
            // the loop ends.
            int s = slot;
            Button("Save" + slot, save.transform, () => mainMenu.Save(s));
        }
        // The Weapons component gets the array indexed by weapon number.
        scripts.GetComponent<Weapons>().weapons = weapons;

        // The world.
        Obj("Snow", 0, 7, -8, null, "Untagged", typeof(Snow)).GetComponent<Snow>().player = player;
        // The house and garage are 4 by 3 by 4 trigger boxes at x -30 and -24; the roll door sits
        // 2.5 ahead of the garage, with zOffset 2.
        GameObject house = Obj("House", -30, 1.5f, 0, null, "Untagged", typeof(HouseTrigger));
        Box(house, new Vector3(4, 3, 4), true);
        house.GetComponent<HouseTrigger>().dayAudio = dayAudio;
        house.GetComponent<HouseTrigger>().watADay = Clip("WatADay");
        GameObject garage = Obj("Garage", -24, 1.5f, 0, null, "Untagged", typeof(RollDoorTrigger));
        Box(garage, new Vector3(4, 3, 4), true);
        GameObject rollDoor = Obj("RollDoor", -24, 1.5f, 2.5f, null, "Untagged", typeof(RollDoor));
        rollDoor.GetComponent<RollDoor>().zOffset = 2;
        garage.GetComponent<RollDoorTrigger>().rollDoors = new[] { rollDoor };

        // The trash can, found by its TrashCan tag, holds item IDs 0 and 4, the burger and the
        // matches.
        GameObject trashCan = Obj("TrashCan", -18, 1, 0, null, "TrashCan", typeof(ForSearch));
        Box(trashCan, 0.8f);
        trashCan.GetComponent<ForSearch>().items = new[] { 0, 4 };
        // Loose pickups from x -14 to -6; the matches come as a pair.
        Pickup("Burger", 0, 1, -14, false);
        Pickup("Milk", 1, 1, -12, false);
        Pickup("Banana", 2, 1, -10, false);
        Pickup("Soda", 3, 1, -8, false);
        Pickup("Matches", 4, 2, -6, false);

        // Two cardboard boxes, at x 20 and 21, each given the fire prefab.
        for (int i = 0; i < 2; i++) {
            GameObject cardboard = Obj("Cardboard", 20 + i, 1, 0, null, "Untagged", typeof(Cardboard));
            Box(cardboard, 0.5f);
            cardboard.GetComponent<Cardboard>().firePrefab = fire;
        }

        Obj("GunTrader", 50, 1, 2, null, "GunTrader", typeof(GunTrader));
        // Each stand for sale carries the weapon number it sells, matching the weapons array
        // index: number 2 at x 52 up to number 10 at x 60.
        foreach (var (name, weap, x) in new[] { ("Revolver", 2, 52), ("AK", 3, 54), ("Balls", 7, 56), ("Beer", 9, 58), ("ToyPistol", 10, 60) }) {
            GameObject forSell = Obj(name, x, 1, 0, null, "Untagged", typeof(GunForSell));
            Box(forSell, 0.4f);
            forSell.GetComponent<GunForSell>().weap = weap;
        }

        // The ordinary door is at x 64; the car at 70 has a door-trigger child and a seat 1.2
        // behind it, at world (70, 1, -1.2).
        GameObject door = Obj("Door", 64, 1, 0, null, "Door", typeof(Door));
        Box(door, new Vector3(1, 2, 0.1f));
        GameObject car = Obj("Car", 70, 0, 0);
        GameObject carDoor = Obj("CarDoor", 0, 1, 0, car.transform, "DoorTrigger", typeof(DoorTrigger));
        Box(carDoor, 0.8f);
        carDoor.GetComponent<DoorTrigger>().seat = Obj("Seat", 0, 1, -1.2f, car.transform).transform;

        // Money worth 500 at x 74.
        GameObject money = Obj("Money", 74, 1, 0, null, "Money", typeof(Money));
        Box(money, 0.3f);
        money.GetComponent<Money>().money = 500;

        GameObject terminal = Obj("Terminal", 78, 1, 0, null, "Terminal", typeof(Bowling));
        Box(terminal, 0.5f);
        // Three pins 6 ahead of the terminal, at x 78, 78.5 and 79, with non-kinematic bodies;
        // Bowling records these places at Start.
        var pins = new GameObject[3];
        for (int i = 0; i < pins.Length; i++) {
            pins[i] = Obj("Pin" + (i + 1), 78 + i * 0.5f, 0.2f, 6);
            Box(pins[i], 0.2f);
            Body(pins[i], false);
        }
        terminal.GetComponent<Bowling>().pins = pins;

        GameObject tap = Obj("WaterTap", 84, 1, 0, null, "WaterTap", typeof(WaterTap));
        Box(tap, 0.3f);
        // The water jet starts hidden under the tap.
        tap.GetComponent<WaterTap>().waterJet = Obj("WaterJet", 0, -0.3f, 0, tap.transform);
        tap.GetComponent<WaterTap>().waterJet.SetActive(false);

        GameObject play = Obj("MWPlay", 88, 1, 0, null, "MWPlay", typeof(MWPlay), typeof(AudioSource));
        Box(play, 0.3f);
        MWPlay mwPlay = play.GetComponent<MWPlay>();
        mwPlay.tracks = new[] { Clip("Track1"), Clip("Track2"), Clip("Track3") };
        // Each music-player button is tagged with its own name, so the buttons can be told apart
        // by tag.
        GameObject MWButton(string name, float x)
        {
            GameObject button = Obj(name, x, 1, 0, null, name);
            Box(button, 0.3f);
            return button;
        }
        // Stop, left and right stand at x 89 to 91, and all three point at the one MWPlay.
        MWButton("MWStop", 89).AddComponent<MWStop>().mwPlay = mwPlay;
        MWButton("MWLeft", 90).AddComponent<MWLeft>().mwPlay = mwPlay;
        MWButton("MWRight", 91).AddComponent<MWRight>().mwPlay = mwPlay;

        GameObject floppy = Obj("FloppyDisk", 95, 1, 0, null, "FloppyDisk", typeof(FloppyDisk));
        Box(floppy, 0.3f);

        GameObject tv = Obj("TV", 100, 1, 0, null, "Untagged", typeof(TVSet), typeof(AudioSource));
        Box(tv, new Vector3(1, 0.8f, 0.2f));
        // The TV draws through its own Renderer and carries a movie texture with its sound.
        tv.GetComponent<TVSet>().renderer = tv.AddComponent<Renderer>();
        tv.GetComponent<TVSet>().movTexture = new MovieTexture { name = "Movie", audioClip = Clip("MovieSound") };

        // A walker of type 0 at x 110 and a cop of type 3 at 125.
        Person("Walker", 0, 110);
        Person("Cop", 3, 125);

        // The window's two shards are tagged GlassPiece, each 0.5 wide and kinematic; the brick at
        // 140 is tagged BrickPiece.
        GameObject window = Obj("Window", 135, 1, 0, null, "Untagged", typeof(Renderer), typeof(GlassManager));
        GameObject shards = Obj("Shards", 0, 0, 0, window.transform);
        for (int i = 0; i < 2; i++) {
            GameObject shard = Obj("Shard" + (i + 1), i * 0.5f, 0, 0, shards.transform, "GlassPiece", typeof(Renderer), typeof(MeshCollider));
            shard.transform.localScale = new Vector3(0.5f, 1, 0.05f);
            Body(shard, true);
        }
        GameObject brick = Obj("Brick", 140, 0.2f, 0, null, "BrickPiece", typeof(Renderer), typeof(MeshCollider));
        brick.transform.localScale = new Vector3(0.3f, 0.2f, 0.2f);

        // A wheel at x 145 with acceleration 10, whose controller draws with the wheel's own
        // Renderer.
        GameObject wheel = Obj("Wheel", 145, 1, 0, null, "Untagged", typeof(Rigidbody), typeof(Renderer), typeof(ExampleWheelController));
        wheel.GetComponent<ExampleWheelController>().acceleration = 10;
        wheel.GetComponent<ExampleWheelController>().motionVectorRenderer = wheel.GetComponent<Renderer>();
    }
}
