/*
 * Plays the game through a Session: each test sends text commands such as goto, look, a key name,
 * hold, wheel, wait, slot or click, then checks both the state it reads back with Get and Find and
 * the log the commands return. Play joins every command's output with newlines, so tests search
 * that log for lines such as spawned, destroyed or sound. Use, Buy and LightCardboard chain
 * commands into steps that several tests share, and the property helpers read components on the
 * Scripts object. Where an outcome rests on chance, the test seeds Random just before that step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The engine stand-in keeps one scene, clock and input: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played with the start's commands on the scene it builds,
/// then the rules those jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds the class anew for each test, so every test starts from a fresh Session held in
    /// this field.
    /// </summary>
    readonly Session game = new Session();

    /// <summary>
    /// Split('\n').Last() on this joined log gives the final line of the last command's output,
    /// which some tests use to read only the newest status.
    /// </summary>
    string Play(params string[] commands) => string.Join("\n", commands.Select(game.Do));
    /// <summary>
    /// This is the interaction the tests use for pick-ups, traders, doors, switches and the save
    /// disk.
    /// </summary>
    string Use(string name) => Play("goto " + name, "look " + name, "E");
    PlayerParams Player => game.Get<PlayerParams>("Scripts");
    Inventory Inventory => game.Get<Inventory>("Scripts");
    bool Paused => game.Get<Pause>("Scripts").isPause;
    /// <summary>
    /// The index of the first active weapon object, or -1 if none is active; null slots are passed
    /// over. The tests expect 2 after buying the revolver, 9 for beer, 10 for the toy pistol and 13
    /// for matches, and 0 once a used-up item is gone.
    /// </summary>
    int InHand => System.Array.FindIndex(game.Get<Weapons>("Scripts").weapons, w => w != null && w.activeSelf);

    /// <summary>Takes the money, buys the item and takes it in hand.</summary>
    void Buy(string item)
    {
        // The money comes first because the starting 100 is too little:
        // GunTrader_SellsOnlyWhenMoneyCoversThePrice shows a buy failing without it.
        Use("Money");
        Use(item);
        // One scroll step forward selects the next owned weapon, which with nothing else owned is
        // the one just bought.
        Play("wheel 1");
    }

    /// <summary>Picks up the matches, takes them in hand and strikes one that lights at the cardboard.</summary>
    string LightCardboard()
    {
        Use("Matches");
        // The wheel step takes the two picked-up matches in hand, and the look turns the camera to
        // the cardboard before the strike.
        Play("wheel 1", "goto Cardboard", "look Cardboard");
        // Seeding just before the strike fixes its random draws; the outcomes the tests assert
        // afterwards, such as two spawned fires, rest on this seed.
        Random.InitState(1);
        return Play("Mouse0", "wait 1");
    }

    [Fact]
    public void ClockAndSky()
    {
        // A quarter second in, the sun and fog are already at their daytime values.
        Play("wait 0.25");
        Assert.InRange(game.Get<Light>("Sun").intensity, 0.6f, 0.9f);
        Assert.InRange(RenderSettings.fogDensity, 0.005f, 0.01f);
        Play("wait 0.25");
        // Half a second of play already counts one survived hour, so the game clock runs far
        // faster than the wait.
        Assert.Equal("You survived: 0 Days 1 Hours", game.Get<Text>("SurvivedTime").text);
        // The log of this wait begins with the time of day, which 7.75 seconds in reads 08:3
        // followed by a digit.
        Assert.StartsWith("08:3", Play("wait 7.25"));
        Assert.InRange(RenderSettings.ambientIntensity, 0.85f, 0.95f);
        Assert.InRange(game.Get<Light>("Sun").intensity, 0.2f, 0.3f);
    }

    [Fact]
    public void SurvivalStats_FallAndDrainHealthWhenEmpty()
    {
        Play("wait 10");
        // Ten seconds take heat to about 60 and thirst to about 87, while health is still 100.
        Assert.InRange(Player.playerHeat, 59.5f, 60.5f);
        Assert.InRange(Player.playerThirst, 86.5f, 87.5f);
        Assert.Equal(100, Player.playerHealth);
        // The bar's x scale is the stat over 100: heat 60 gives 0.6.
        Assert.Equal(0.6f, game.Find("HeatLine").transform.localScale.x, 2);
        Play("wait 190");
        Assert.Equal(0, Player.playerThirst);
        Assert.Equal(0, Player.playerHeat);
        // Health stayed at 100 while the stats were above zero; the roughly 40 points lost by 200
        // seconds are what the test takes as the drain once they are empty, and HealthLine shows
        // 60 / 100 = 0.6.
        Assert.InRange(Player.playerHealth, 59, 61);
        Assert.Equal(0.6f, game.Find("HealthLine").transform.localScale.x, 2);
    }

    [Fact]
    public void SurvivalStats_AreClampedTo100()
    {
        Player.playerHunger = 130;
        Player.playerHealth = 100.4f;
        Play("wait 0.1");
        // Values set above 100 are pulled back within one 0.1 second wait; hunger may also fall a
        // little in that time, hence the range 99.9 to 100 rather than exactly 100.
        Assert.InRange(Player.playerHunger, 99.9f, 100);
        Assert.Equal(100, Player.playerHealth);
    }

    [Fact]
    public void Sleep_LiesDownAndGetsUp()
    {
        // N at the bed starts sleep; the 4 second wait covers the camera's move to SleepNode2.
        Play("goto Bed", "N", "wait 4");
        Transform camera = game.Find("MainCamera").transform;
        Assert.True(Player.isSleep);
        Assert.Equal(game.Find("SleepNode2").transform.position, camera.position);
        Assert.True(game.Get<Animator>("Hands").GetBool("isSleep"));
        float sleepiness = Player.playerSleepiness;
        Play("wait 5");
        // Five seconds asleep raise sleepiness by about 1, roughly 0.2 a second.
        Assert.InRange(Player.playerSleepiness - sleepiness, 0.9f, 1.1f);
        Play("N", "wait 4");
        Assert.False(Player.isSleep);
        // Waking must hand the camera back to the Player as its parent and put it at CamPos.
        Assert.Equal(game.Find("Player").transform, camera.parent);
        Assert.Equal(game.Find("CamPos").transform.position, camera.position);
    }

    [Fact]
    public void Sleep_IsIgnoredWhilePaused()
    {
        // The first Tab pauses, so the N in between must not start sleep; the second Tab unpauses
        // before the wait.
        Play("Tab", "N", "Tab", "wait 1");
        Assert.False(Player.isSleep);
    }

    [Fact]
    public void Death_ByDamage_FadesOutAndLoadsTheMenu()
    {
        // With nothing in hand Mouse0 slaps, as in Slap_HurtsAPersonInReach; slapping the cop is
        // how this test gets the player killed by damage within 20 seconds.
        string log = Play("goto Cop", "look Cop", "Mouse0", "wait 20");
        Assert.Equal(0, Player.playerHealth);
        Assert.True(Player.isDead);
        // Death by damage leaves the death animation flag off, unlike the death from empty stats
        // in the next test.
        Assert.False(game.Get<Animator>("Hands").GetBool("isDeath"));
        Assert.Contains("level loaded MainMenu", log);
        // By the end the log's last line is the fade at 1 or more, and the audio volume has fallen
        // to about zero.
        Assert.Contains("fade 1.", log.Split('\n').Last());
        Assert.True(AudioListener.volume <= 0.01f);
        Assert.False(game.Get<FirstPersonController>("Player").enabled);
    }

    [Fact]
    public void Death_ByEmptyStats_PlaysTheDeathCamera()
    {
        Play("goto Bed");
        Player.playerThirst = 0;
        // Empty thirst with only 0.5 health left lets the drain kill the player within the 4
        // second wait.
        Player.playerHealth = 0.5f;
        string log = Play("wait 4");
        Assert.True(Player.isDead);
        Assert.True(game.Get<Animator>("Hands").GetBool("isDeath"));
        // This kind of death plays the death camera at the bed's SleepNode2 and loads the menu
        // only later, after 4 and before 12.5 seconds in all.
        Assert.Equal(game.Find("SleepNode2").transform.position, game.Find("MainCamera").transform.position);
        Assert.DoesNotContain("level loaded", log);
        Assert.Contains("level loaded MainMenu", Play("wait 8.5"));
    }

    [Fact]
    public void PickUps_GoIntoTheInventory()
    {
        Assert.Contains("destroyed Burger", Use("Burger"));
        string status = Use("Matches");
        // One matches pick-up gives two matches in a single slot, so two slots are used: the
        // burger and the matches.
        Assert.Contains("Inventory (2/20) Burger, Matches x2", status);
        Play("wheel 1");
        Assert.Equal(13, InHand);
    }

    [Fact]
    public void PickUps_MatchesStackAndOthersNeedFewerThan20Items()
    {
        // Three matches fill one slot and 19 more items fill the rest: 1 + 19 = 20 slots.
        Inventory.AddItem(4, 3);
        for (int i = 0; i < 19; i++) Inventory.AddItem(2, 1);
        string status = Use("Burger");
        // With all 20 slots taken the burger is refused and stays in the scene.
        Assert.DoesNotContain("destroyed Burger", status);
        Assert.Contains("Inventory (20/20)", status);
        // Matches still stack onto the existing slot, 3 + 2 = 5, even with the inventory full.
        Assert.Contains("Matches x5", Use("Matches"));
    }

    [Fact]
    public void Inventory_UseEatsAndDropPutsThePickupDown()
    {
        Use("Burger");
        Use("Milk");
        float hunger = Player.playerHunger;
        Assert.Contains("paused", Play("Tab"));
        // Tab pauses by setting the time scale to 0 and turns on the camera's blur.
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.Get<Blur>("MainCamera").enabled);
        // Selecting slot 0 opens the item menu with Use and Drop.
        Play("slot 0");
        Assert.True(game.Find("InvMenu").activeSelf);
        Assert.Contains("sound Eating", Play("click Use"));
        // Eating the burger raises hunger by 10 to 40 points.
        Assert.InRange(Player.playerHunger - hunger, 10, 40);
        // After the burger is used up the milk is the only item; it is still picked with slot 1
        // here.
        Assert.Contains("Inventory (1/20) Milk", Play("slot 1"));
        string drop = Play("click Drop");
        // Dropping spawns a copy of the pick-up and frees the slot.
        Assert.Contains("spawned Milk(Clone)", drop);
        Assert.Contains("Inventory (0/20)", drop);
        Assert.DoesNotContain("paused", Play("Tab"));
        Assert.False(game.Get<Blur>("MainCamera").enabled);
    }

    [Fact]
    public void Inventory_MatchesCannotBeUsedAndDropWithTheirCount()
    {
        Use("Burger");
        Use("Matches");
        string status = Play("Tab", "slot 1", "click Use");
        // Use on the matches leaves their count at 2.
        Assert.Contains("Matches x2", status.Split('\n').Last());
        // Closed with Tab, the matches' menu leaves Use on for the burger.
        string eat = Play("Tab", "Tab", "slot 0", "click Use");
        Assert.Contains("sound Eating", eat);
        Assert.Contains("Inventory (1/20) Matches x2", eat);
        // With the burger eaten, the matches are still selected as slot 1 here.
        Assert.Contains("spawned Matches(Clone)", Play("slot 1", "click Drop"));
        // The dropped copy carries the slot's count, 2, so picking it up again restores both
        // matches.
        Assert.Equal(2, game.Find("Matches(Clone)").GetComponent<Element>().amount);
        Play("Tab", "wheel 1");
        // With the matches dropped nothing else is owned, so the wheel stays on 0.
        Assert.Equal(0, InHand);
    }

    [Fact]
    public void Bins_SearchSpawnsTheItemsAndEmptiesTheBin()
    {
        int count = game.Get<ForSearch>("TrashCan").items.Length;
        // Using the bin starts a search that pauses the game.
        Assert.Contains("paused", Use("TrashCan"));
        string log = Play("wait 5.2");
        // The search ends within 5.2 seconds and spawns one object per item in the bin, so
        // counting the spawned lines checks that none is lost or doubled.
        Assert.Equal(count, log.Split('\n').Count(l => l.StartsWith("spawned")));
        // The bin's list is left empty and the pause is lifted.
        Assert.Empty(game.Get<ForSearch>("TrashCan").items);
        Assert.False(Paused);
        // The seed fixes the random refill, so 500 seconds are enough for the bin to hold items
        // again.
        Random.InitState(1);
        Play("wait 500");
        Assert.NotEmpty(game.Get<ForSearch>("TrashCan").items);
    }

    [Fact]
    public void Bins_TabCancelsTheSearchAndLeavesTheItems()
    {
        int[] items = game.Get<ForSearch>("TrashCan").items;
        Use("TrashCan");
        // Tab one second into the search cancels it; the following 6 seconds would have been long
        // enough to finish it.
        string log = Play("wait 1", "Tab", "wait 6");
        Assert.DoesNotContain("spawned", log);
        // Assert.Equal compares contents, so the cancel must neither spawn nor empty the list.
        Assert.Equal(items, game.Get<ForSearch>("TrashCan").items);
        // The Tab that cancels leaves the inventory shown.
        Assert.True(game.Get<Inventory>("Scripts").isShow);
    }

    [Fact]
    public void Guns_ShootReloadAndClickDry()
    {
        Buy("Revolver");
        Assert.Equal(2, InHand);
        string log = Play("goto Walker", "look Walker", "Mouse0");
        Assert.Contains("sound Shot", log);
        Assert.Contains("spawned Blood(Clone)", log);
        // One shot sets the recoil's acceleration to 20.
        Assert.Equal(20, game.Get<TestRecoil>("Scripts").recoilAccel);
        // One shot leaves the walker at 100 - 2 * 25 * 0.8 = 60 health.
        Assert.Equal(100 - 2 * 25 * 0.8f, game.Get<People>("Walker").health, 3);
        for (int i = 0; i < 5; i++) Play("wait 0.4", "Mouse0");
        // Six shots, with 0.4 seconds between them, empty the cylinder and leave 12 in reserve.
        Assert.Contains("ammo 0 / 12", Play("wait 0.4"));
        // A trigger pull with no rounds only gives the dry click.
        Assert.Contains("sound Trigger", Play("Mouse0"));
        Assert.Contains("ammo 0 / 12", Play("R", "wait 1"));
        // The reload finishes between 1 and 2 seconds after R and moves 6 rounds from the reserve
        // of 12, giving 6 / 6.
        Assert.Contains("ammo 6 / 6", Play("wait 1"));
        log = Play("goto Window", "look Window", "Mouse0");
        Assert.Contains("spawned Impact(Clone)", log);
        // A shot into the window hides the pane and shows its shards, which are turned into free
        // bodies that move.
        Assert.True(game.Get<Renderer>("Shard1").enabled);
        Assert.False(game.Get<Rigidbody>("Shard1").isKinematic);
        Assert.False(game.Get<Renderer>("Window").enabled);
    }

    [Fact]
    public void Guns_AutomaticFiresWhileHeldPushesBodiesAndSways()
    {
        Buy("AK");
        Vector3 rest = game.Find("HandAK").transform.localPosition;
        Play("hold W 0.5");
        // Half a second of walking moves the held rifle away from its rest position.
        Assert.NotEqual(rest, game.Find("HandAK").transform.localPosition);
        Play("goto Walker", "look Walker", "hold Mouse0 1");
        // Holding fire for one second leaves the rifle with 18 to 22 rounds in it.
        Assert.InRange(game.Get<Gun>("HandAK").ammoNow, 18, 22);
        Assert.True(game.Get<People>("Walker").GetIsDead());
        // Killing the walker turns off its animator, and the shots leave its body moving at more
        // than 1 unit a second.
        Assert.False(game.Get<Animator>("Walker").enabled);
        Assert.True(game.Get<Rigidbody>("WalkerBody").velocity.magnitude > 1);
    }

    [Fact]
    public void GunTrader_SellsOnlyWhenMoneyCoversThePrice()
    {
        Use("Revolver");
        // The starting 100 doesn't cover the revolver, so money is unchanged and nothing is sold.
        Assert.Equal(100, Player.playerMoney);
        Use("Money");
        Use("Revolver");
        // After the money pick-up brings 600, the buy leaves 480, so the revolver costs 120.
        Assert.Equal(480, Player.playerMoney);
        Play("wheel 1");
        Assert.Equal(2, InHand);
    }

    [Fact]
    public void Weapons_WheelStepsThroughTheOwnedOnes()
    {
        Buy("Revolver");
        Use("Beer");
        Play("wheel 1");
        // The wheel goes from the revolver, 2, to the beer, 9.
        Assert.Equal(9, InHand);
        Play("wheel 1");
        // Past the last owned weapon the wheel wraps to 0, and scrolling back wraps from 0 to 9.
        Assert.Equal(0, InHand);
        Play("wheel -1");
        Assert.Equal(9, InHand);
        Assert.False(game.Find("HandRevolver").activeSelf);
    }

    [Fact]
    public void Slap_HurtsAPersonInReach()
    {
        string log = Play("goto Walker", "look Walker", "Mouse0", "wait 0.5");
        Assert.Contains("sound Slap", log);
        // One slap leaves the walker at 100 - 10 * 0.8 = 92 health and raises the wanted level to
        // 1.
        Assert.Equal(100 - 10 * 0.8f, game.Get<People>("Walker").health, 3);
        Assert.Equal(1, Player.GetWantedLevel());
    }

    [Fact]
    public void Beer_BurpMakesDrunkAndHurts()
    {
        Buy("Beer");
        Assert.Equal(9, InHand);
        // Drinking gives a burp within 2 seconds.
        Assert.Contains("sound Burp", Play("Mouse0", "wait 2"));
        Assert.True(game.Get<FirstPersonController>("Player").isDrunk);
        Assert.True(game.Get<MotionBlur>("MainCamera").enabled);
        Assert.True(game.Get<VignetteAndChromaticAberration>("MainCamera").enabled);
        // The drink turns on both camera effects and takes 23 to 45 health.
        Assert.InRange(Player.playerHealth, 55, 77);
    }

    [Fact]
    public void Throwing_LastBallRemovesTheWeapon()
    {
        Buy("Balls");
        Assert.Contains("spawned Ball(Clone)", Play("Mouse0", "wait 1"));
        // One throw spawns a ball and leaves one in hand.
        Assert.Equal(1, game.Get<HandsBall>("HandBalls").ballCount);
        Play("Mouse0", "wait 1");
        // Throwing the last ball removes the weapon, and the wheel then finds nothing else to
        // take.
        Assert.Equal(0, InHand);
        Play("wheel 1");
        Assert.Equal(0, InHand);
    }

    [Fact]
    public void Matches_LitMatchSetsCardboardOnFireAndBurnsOut()
    {
        string log = LightCardboard();
        Assert.Contains("sound MatchLight", log);
        Assert.True(game.Find("MatchFire").activeSelf);
        Assert.Contains("spawned Fire(Clone)", log);
        // Five seconds later the match has burnt out and one of the two is used.
        Assert.Contains("Matches x1", Play("wait 5"));
        Assert.False(game.Find("MatchFire").activeSelf);
        // This seed makes the next strike use the last match, which empties the inventory and puts
        // the hand back on 0.
        Random.InitState(0);
        Assert.Contains("Inventory (0/20)", Play("Mouse0", "wait 1.5"));
        Assert.Equal(0, InHand);
    }

    [Fact]
    public void Fire_WarmsSpreadsAndBurnsAway()
    {
        Assert.Equal(2, LightCardboard().Split('\n').Count(l => l.StartsWith("spawned Fire(Clone)")));
        float heat = Player.playerHeat;
        Play("wait 10");
        // Standing by the fire for 10 seconds raises heat by 14 to 17, about 1.5 a second.
        Assert.InRange(Player.playerHeat - heat, 14, 17);
        string log = Play("wait 41");
        // Within 41 more seconds both pieces of cardboard burn away; Find then returns null for
        // the name.
        Assert.Equal(2, log.Split('\n').Count(l => l == "destroyed Cardboard"));
        Assert.Null(game.Find("Cardboard"));
    }

    [Fact]
    public void People_FightBackWhenHurt()
    {
        Play("goto Walker", "look Walker", "Mouse0", "wait 2.5");
        // Within 2.5 seconds of a slap the walker hits back, taking the player's health to between
        // 25 and 90.
        Assert.InRange(Player.playerHealth, 25, 90);
    }

    [Fact]
    public void People_ToyPistolTurnsThoseWithin10Units()
    {
        Buy("ToyPistol");
        Assert.Equal(10, InHand);
        // The shot is made from the walker's spot without a look command.
        Assert.Contains("sound ToyShot", Play("goto Walker", "Mouse0"));
        // The walker is turned to face -z, while the cop, further away, keeps facing +z.
        Assert.True(game.Find("Walker").transform.forward.z < -0.9f);
        Assert.Equal(1, game.Find("Cop").transform.forward.z, 3);
    }

    [Fact]
    public void People_FastBodiesKnockThemWithoutRaisingTheWantedLevel()
    {
        Buy("Balls");
        Play("goto Walker", "look Walker", "Mouse0", "wait 1");
        // The ball is sent at 10 units a second along the camera's forward, toward the walker.
        game.Get<Rigidbody>("Ball(Clone)").velocity = game.Find("MainCamera").transform.forward * 10;
        Play("wait 0.5");
        // The hit costs the walker 1 health and raises no wanted level.
        Assert.Equal(99, game.Get<People>("Walker").health);
        Assert.Equal(0, Player.GetWantedLevel());
    }

    [Fact]
    public void People_WantedLevelBands()
    {
        // All calls act on the same player, so the level is read after 5, 10, 20, 60 and 200
        // points are given in turn.
        int[] levels = new[] { 5, 10, 20, 60, 200 }.Select(points => { Player.WantedUp(points); return Player.GetWantedLevel(); }).ToArray();
        // The last two both read 4, the top level the test expects.
        Assert.Equal(new[] { 1, 2, 3, 4, 4 }, levels);
    }

    [Fact]
    public void Doors_OpenCloseAndStayShutWhenLocked()
    {
        Use("Door");
        Play("wait 1.2");
        // Opening swings the door to face +x within 1.2 seconds, and E swings it back to +z.
        Assert.Equal(1, game.Find("Door").transform.forward.x, 3);
        Play("E", "wait 1.2");
        Assert.Equal(1, game.Find("Door").transform.forward.z, 3);
        game.Get<Door>("PrisonDoor").LockDoor();
        Use("PrisonDoor");
        Play("wait 1.2");
        // While locked, the door stays at +z; after unlocking, E opens it to +x.
        Assert.Equal(1, game.Find("PrisonDoor").transform.forward.z, 3);
        game.Get<Door>("PrisonDoor").UnlockDoor();
        Play("E", "wait 1.2");
        Assert.Equal(1, game.Find("PrisonDoor").transform.forward.x, 3);
    }

    [Fact]
    public void Cars_GetInAndOut()
    {
        Use("CarDoor");
        Transform player = game.Find("Player").transform;
        Assert.True(Player.GetInCar());
        // Getting in puts the player under the Seat and turns off the first-person controller.
        Assert.Equal(game.Find("Seat").transform, player.parent);
        Assert.False(game.Get<FirstPersonController>("Player").enabled);
        Play("look CarDoor", "E");
        Assert.False(Player.GetInCar());
        Assert.Null(player.parent);
        // Getting out unparents the player and places them at the fixed spot (70, 1, -1.5) beside
        // the car.
        Assert.Equal(new Vector3(70, 1, -1.5f), player.position);
        Assert.True(game.Get<FirstPersonController>("Player").enabled);
    }

    [Fact]
    public void Money_IsAddedToThePlayer()
    {
        Assert.Contains("destroyed Money", Use("Money"));
        // The pick-up gives 500: 100 + 500 = 600.
        Assert.Equal(600, Player.playerMoney);
    }

    [Fact]
    public void Bowling_PutsThePinsBack()
    {
        Vector3 start = game.Find("Pin1").transform.position;
        game.Get<Rigidbody>("Pin1").velocity = new Vector3(0, 0, 3);
        Play("wait 0.5");
        // A velocity of 3 along z moves the pin about 1.5 units in half a second.
        Assert.NotEqual(start, game.Find("Pin1").transform.position);
        Use("Terminal");
        Play("wait 0.5");
        // Using the terminal puts the pin back exactly where it started.
        Assert.Equal(start, game.Find("Pin1").transform.position);
    }

    [Fact]
    public void WaterTap_TurnsTheJetOnAndOff()
    {
        Use("WaterTap");
        // Each E at the tap switches the jet, on and then off.
        Assert.True(game.Find("WaterJet").activeSelf);
        Play("E");
        Assert.False(game.Find("WaterJet").activeSelf);
    }

    [Fact]
    public void MusicPlayer_PlaysStopsAndStepsTracks()
    {
        Assert.Contains("sound Track1", Use("MWPlay"));
        Assert.Contains("sound Track2", Use("MWRight"));
        Use("MWStop");
        Assert.False(game.Get<AudioSource>("MWPlay").isPlaying);
        // Stepping left while stopped plays nothing.
        Assert.DoesNotContain("sound", Use("MWLeft"));
        Play("E");
        // Two presses of MWLeft while stopped leave the track at 2.
        Assert.Equal(2, game.Get<MWPlay>("MWPlay").track);
    }

    [Fact]
    public void TV_SwitchesOnAndOffWhenWalkingAway()
    {
        Assert.Contains("sound MovieSound", Use("TV"));
        TVSet tv = game.Get<TVSet>("TV");
        Assert.True(tv.movTexture.isPlaying);
        // The movie texture plays and is the one shown on the TV's material.
        Assert.Same(tv.movTexture, tv.renderer.material.mainTexture);
        Play("goto Walker");
        // Walking away stops both the movie and its sound.
        Assert.False(tv.movTexture.isPlaying);
        Assert.False(game.Get<AudioSource>("TV").isPlaying);
    }

    [Fact]
    public void Saving_StoresTheMoneyForALaterGameOnThatSlot()
    {
        Use("Money");
        // The disk opens the save panel in a paused menu and hides the main menu panel.
        Assert.Contains("paused menu", Use("FloppyDisk"));
        Assert.True(game.Find("SavePanel").activeSelf);
        Assert.False(game.Find("MenuPanel").activeSelf);
        Play("click Save2");
        Assert.DoesNotContain("menu", Play("click Back"));
        // A new Session on slot 2 reads the money this game saved there: 600.
        Assert.Equal(600, new Session(2).Get<PlayerParams>("Scripts").playerMoney);
    }

    [Fact]
    public void Houses_TurnTheOutdoorSoundDownAndPlayTheVoiceOnce()
    {
        AudioSource outdoor = game.Get<AudioSource>("Scripts");
        Play("goto House", "wait 0.1");
        // Inside, the outdoor sound drops to 0.1, and it rises back to 0.3 after leaving.
        Assert.Equal(0.1f, outdoor.volume);
        Assert.Contains("sound WatADay", Play("goto Walker", "wait 3.1"));
        Assert.Equal(0.3f, outdoor.volume);
        // A second visit doesn't play the voice again.
        Assert.DoesNotContain("sound WatADay", Play("goto House", "wait 0.1", "goto Walker", "wait 4"));
    }

    [Fact]
    public void RollDoors_OpenForABodyAndCloseWhenAllHaveLeft()
    {
        Transform door = game.Find("RollDoor").transform;
        Play("goto Garage", "wait 3");
        // Three seconds after entering the garage the door is 2.5 to 2.8 up, and it has rolled
        // back down to 1.5 five seconds after leaving.
        Assert.InRange(door.position.y, 2.5f, 2.8f);
        Play("goto Bed", "wait 5");
        Assert.Equal(1.5f, door.position.y, 3);

        // Under a turned frame the door still rolls along its own up.
        RollDoor side = new GameObject("SideDoor").AddComponent<RollDoor>();
        side.transform.parent = new GameObject("Frame") { transform = { rotation = Quaternion.Euler(0, 0, 90) } }.transform;
        side.zOffset = 2;
        side.OpenDoor();
        Play("wait 6");
        Assert.Equal(new Vector3(0, 2, 0), side.transform.position);
    }

    [Fact]
    public void GlassAndBricks_AreHiddenAndConvexAtStart()
    {
        Assert.False(game.Get<Renderer>("Shard1").enabled);
        Assert.True(game.Get<MeshCollider>("Shard2").convex);
        Assert.False(game.Get<Renderer>("Brick").enabled);
        Assert.True(game.Get<MeshCollider>("Brick").convex);
        Assert.True(game.Get<MeshCollider>("Brick").isTrigger);
    }

    [Fact]
    public void Snow_StaysAboveThePlayer()
    {
        Play("goto Walker");
        // The snow stays 6 units above the player.
        Assert.Equal(game.Find("Player").transform.position + new Vector3(0, 6, 0), game.Find("Snow").transform.position);
    }

    [Fact]
    public void FloppyDisk_SpinsAndTheHintShowsInReach()
    {
        Vector3 up = game.Find("FloppyDisk").transform.up;
        Assert.Contains("hint", Play("goto FloppyDisk", "look FloppyDisk", "wait 1"));
        // Within a second the disk has turned and the hint is shown while it is in reach and
        // looked at.
        Assert.NotEqual(up, game.Find("FloppyDisk").transform.up);
        // Looking away hides the hint.
        Assert.DoesNotContain("hint", Play("look Bed"));
    }

    [Fact]
    public void Wheel_ArrowKeysSpinItAndItsMotionReachesTheMaterial()
    {
        Play("hold UpArrow 1");
        float motion = game.Get<Renderer>("Wheel").material.GetFloat(Shader.PropertyToID("_MotionAmount"));
        // One second of UpArrow gives a motion of 0.1 to 0.25; two seconds of DownArrow turn it to
        // -0.25 to -0.1.
        Assert.InRange(motion, 0.1f, 0.25f);
        Play("hold DownArrow 2");
        Assert.InRange(game.Get<Renderer>("Wheel").material.GetFloat(Shader.PropertyToID("_MotionAmount")), -0.25f, -0.1f);
    }

    [Fact]
    public void PostProcessingMaterials_OnePerShaderNamedAndDestroyedOnDispose()
    {
        // The shader command gives the material's name, here PostFX - Bloom; an empty name gives
        // Shader not found ().
        Assert.Contains("PostFX - Bloom", Play("shader Hidden/Post FX/Bloom"));
        Assert.Contains("Shader not found ()", Play("shader"));
        var factory = new MaterialFactory();
        Material material = factory.Get("Hidden/Post FX/Bloom");
        // The factory hands back one material per shader name.
        Assert.Same(material, factory.Get("Hidden/Post FX/Bloom"));
        factory.Dispose();
        // The check uses == so that the engine's Object equality decides, as in Unity, where a
        // destroyed object equals null.
        Assert.True(material == null);
    }
}
