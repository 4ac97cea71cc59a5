// The creatures jobs: animals, armed bots, pedestrians, cars, helicopter and turrets, the boat.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using Object = UnityEngine.Object;

public class CreaturesTests : GameTest
{
    /// <summary>
    /// Formats a vector as "x y z" in invariant culture for move commands; (1.5, 0, -2) gives "1.5
    /// 0 -2".
    /// </summary>
    static string At(Vector3 v) { return FormattableString.Invariant($"{v.x} {v.y} {v.z}"); }
    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }
    /// <summary>
    /// Counts objects with exactly this name, inactive ones included.
    /// </summary>
    static int Named(string name) { return Engine.SceneObjectsWithInactive().Count(g => g.name == name); }

    /// <summary>Level 3 spawns every 2 s; waits until the spawner has made an animal.</summary>
    SpawnAnimalBot SpawnOne(string spawner, params string[] names)
    {
        SpawnAnimalBot sp = Get(spawner).GetComponent<SpawnAnimalBot>();
        // Names given here replace the spawner's prefab list. The loop polls once a second for up
        // to 60 s, then asserts exactly one animal.
        if (names.Length > 0) sp.prefabNames = names;
        for (int i = 0; i < 60 && sp.bots.Count == 0; i++) Cmd("wait 1");
        Assert.Single(sp.bots);
        return sp;
    }

    [Fact]
    public void AnimalSpawnsFollowsBitesAndDiesForItsBonus()
    {
        // Level 3 is stored before StartGame so the spawners use its rate.
        PlayerPrefs.SetInt("CurrLvl", 3);
        GameScene s = StartGame();
        SpawnAnimalBot sp = SpawnOne("AnimalSpawn", "BotWolf");
        GameObject wolf = sp.bots[0];
        Assert.Equal("BotWolf(Clone)", wolf.name);
        Assert.Contains(wolf, SpawnAnimalBot.Bots);
        Assert.True(Vector3.Distance(wolf.transform.position, sp.transform.position) < 4);
        // With the player at (0, 1, 80), after 12 s the wolf is within 2.2 units, the player is
        // hurt and the animator State is Attack.
        Cmd("move FPSController 0 1 80");
        Cmd("wait 12");
        Assert.True(wolf.GetComponent<AnimalBotController>().currentDistance < 2.2f);
        Assert.True(s.pd.healthCurrent < 100);
        Assert.Equal((int)BotState.Attack, wolf.GetComponentInChildren<Animator>().GetInteger("State"));

        // A 10-point hit scales the red HP bar to 0.75.
        Cmd("click AnimalSpawn/BotWolf(Clone) GetHit 10");
        Assert.Equal(0.75f, wolf.GetComponentInChildren<BotHPBar>().redBar.localScale.x, 2);
        Assert.DoesNotContain("an ad would show", output.ToString());
        // botCounter is set to 3 before the kill. Afterwards it is 0, and the "an ad would show"
        // line, absent before, has been written.
        s.gc.botCounter = 3;
        Cmd("click AnimalSpawn/BotWolf(Clone) GetHit 100");
        Assert.Equal(BotState.Death, wolf.GetComponent<AnimalBotController>().state);
        Assert.Equal(50, s.gc.scores);
        Assert.Equal(50, s.gc.playerXP);
        Assert.Equal(1, InventoryBackpack.Instance.itemsDictionary[ItemType.AnimalSkin].count);
        Assert.Contains("text=\"You picked up a Animal Skin", Screen());
        Assert.Contains("Scores: text=\"50\"", Screen());
        Assert.Equal(0, s.gc.botCounter);
        Assert.Contains("an ad would show", output.ToString());
        // 6.1 s after death the body is gone from the scene, the spawner's list and the static
        // Bots list.
        Cmd("wait 6.1");
        Assert.False(wolf);
        Assert.Empty(sp.bots);
        Assert.Empty(SpawnAnimalBot.Bots);
        NoErrors();
    }

    [Fact]
    public void AnimalsFleeTurnAtTheBorderDespawnFarAndFishSpawnUnderWater()
    {
        PlayerPrefs.SetInt("CurrLvl", 3);
        GameScene s = StartGame();
        Cmd("move AnimalSpawn 0 1 100");
        foreach (SpawnAnimalBot sp in All<SpawnAnimalBot>()) sp.maxBotsInSpawnPoint = 1;   // the cap holds for each spawn point
        GameObject boar = SpawnOne("AnimalSpawn", "BotBoar").bots[0];
        // The boar spawns at height 2. The fish spawns below the water surface.
        Assert.Equal(2, boar.transform.position.y);
        GameObject fish = SpawnOne("FishSpawn").bots[0];
        Assert.Equal("BotFish(Clone)", fish.name);
        Assert.True(fish.transform.position.y < s.water.transform.position.y);
        // The player stops 30 units short of the spawner. Within 2 s the boar has fled past z 103,
        // and over 15 s of polling its farthest z is 127 to 132, where it turns back.
        Cmd("move FPSController 0 1 70");
        Cmd("wait 2");
        Assert.True(boar.transform.position.z > 103);
        float far = 0;
        for (int i = 0; i < 30; i++) { Cmd("wait 0.5"); far = Mathf.Max(far, boar.transform.position.z); }
        Assert.InRange(far, 127, 132);
        Assert.True(boar);
        // Moving the player to (0, 1, -60) despawns the boar at once and removes it from Bots.
        Cmd("move FPSController 0 1 -60");
        Assert.False(boar);
        Assert.DoesNotContain(boar, SpawnAnimalBot.Bots);
        Cmd("move FPSController 0 1 -10");
        Assert.True(SpawnOne("AnimalSpawn").bots[0]);   // the despawned animal leaves its spawn point free
        NoErrors();
    }

    [Fact]
    public void PolicePatrolsChasesAttacksAndLeavesARagdoll()
    {
        GameScene s = StartGame();
        // A police bot is spawned from Resources at (10, 1, 0). After 0.5 s its state is 2 and its
        // NavMesh destination is one of the ManPoint objects.
        GameObject p = (GameObject)Object.Instantiate(Resources.Load("Bots/Police"), new Vector3(10, 1, 0), Quaternion.identity);
        BotController bot = p.GetComponent<BotController>();
        Cmd("wait 0.5");
        Assert.Equal(2, bot.state);
        Assert.Contains(GameObject.FindGameObjectsWithTag("ManPoint"), m => m.transform.position == p.GetComponent<NavMeshAgent>().destination);
        // Status 1 starts a chase. The loop polls up to 5 s until the player is hurt, and then
        // aggroCount is 1 with the bot within 5 units.
        s.gc.status = 1;
        for (int i = 0; i < 10 && s.pd.healthCurrent == 100; i++) Cmd("wait 0.5");
        Assert.Equal(1, s.gc.aggroCount);
        Assert.True(Vector3.Distance(p.transform.position, s.player.transform.position) < 5);
        Assert.True(s.pd.healthCurrent < 100);
        s.gc.status = 0;
        Vector3 at = p.transform.position;
        Cmd("wait 1");
        Assert.NotEqual(at, p.transform.position);   // the bot halted by its attack patrols again

        // Negative health destroys the bot within 0.1 s. aggroCount returns to 0, score and XP
        // rise by 10 and one ragdoll is left.
        p.GetComponent<Player>().health = -1;
        Cmd("wait 0.1");
        Assert.False(p);
        Assert.Equal(0, s.gc.aggroCount);
        Assert.Equal(10, s.gc.scores);
        Assert.Equal(10, s.gc.playerXP);
        Assert.Equal(1, Named("Ragdoll(Clone)"));
        NoErrors();
    }

    [Fact]
    public void BotGunWithBulletsFiresOnceATriggerAndNotWhileEmpty()
    {
        StartGame();
        Object.Instantiate(Resources.Load("Bots/Police"), new Vector3(10, 1, 0), Quaternion.identity);
        Cmd("wait 0.1");
        Weapon gun = Get("Police(Clone)/Weapons/Arm/Pistol").GetComponent<Weapon>();
        // One round in the bot's pistol: activate, fire, and after 1.1 s the round is spent and
        // canFire is false.
        gun.bulletsInMag = 1;
        Cmd("click Police(Clone)/Weapons/Arm/Pistol SetActive true");
        Cmd("click Police(Clone)/Weapons/Arm/Pistol Fire");
        Cmd("wait 1.1");
        Assert.Equal(0, gun.bulletsInMag);
        Assert.False(gun.canFire);
        NoErrors();
    }

    [Fact]
    public void BotAdderMakesShootersOnlyWhenAllowedAndAShooterDropsACoin()
    {
        GameScene s = StartGame();
        // At (60, 1, 50), with the flag at its default, 4 s spawn no shooter.
        Cmd("move FPSController 60 1 50");
        Cmd("wait 4");
        Assert.Empty(All<ShootingBotController>());
        // GameController.doMakeBots is private and set nowhere: the game never allows it.
        typeof(GameController).GetField("doMakeBots", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(s.gc, true);
        // With the flag set and botMax at 1, exactly one shooter appears. The loop polls up to 5 s
        // until it has hurt the player.
        s.gc.botMax = 1;
        Cmd("wait 4");
        for (int i = 0; i < 10 && s.pd.healthCurrent == 100; i++) Cmd("wait 0.5");
        ShootingBotController bot = Assert.Single(All<ShootingBotController>());
        Assert.Equal(1, s.gc.botNum);
        Assert.True(s.pd.healthCurrent < 100);

        // Its Death command destroys it and brings botNum back to 0. Walking onto the coin clone
        // it dropped must leave money at 310.
        Cmd("click ShootingBot(Clone) Death");
        Assert.False(bot);
        Assert.Equal(0, s.gc.botNum);
        Cmd("move FPSController " + At(GameObject.Find("BotCoin(Clone)").transform.position));
        Assert.Equal(310, s.pc.money);
        NoErrors();
    }

    [Fact]
    public void PedestriansSpawnInTheirZoneWalkRunAndDie()
    {
        GameScene s = StartGame();
        Res_Man rm = Get("Res_Man").GetComponent<Res_Man>();
        // At (-70, 1, -70) the player is inside the pedestrian zone. After 8 s four walkers exist,
        // each heading for a ManPoint.
        Cmd("move FPSController -70 1 -70");
        Assert.True(rm.MakeBotArroundPlayer);
        Cmd("wait 8");
        Ai_Man[] men = All<Ai_Man>();
        Assert.Equal(4, men.Length);
        Assert.Equal(4, rm.botNum);
        GameObject[] points = GameObject.FindGameObjectsWithTag("ManPoint");
        Assert.All(men, m => Assert.Contains(points, p => p.transform.position == m.GetComponent<NavMeshAgent>().destination));
        // Status 1 makes at least one walker run at speed 5.
        s.gc.status = 1;
        Cmd("wait 0.1");
        Assert.Contains(men, m => m.GetComponent<NavMeshAgent>().speed == 5);
        s.gc.status = 0;
        // Leaving the zone clears MakeBotArroundPlayer.
        Cmd("move FPSController 0 1 0");
        Assert.False(rm.MakeBotArroundPlayer);

        // Picks the walker whose nearest neighbour is farthest away, so dropping the car on him
        // hits no one else. If three stand together and one stands 20 units off, the lone one is
        // chosen.
        Ai_Man hit = men.OrderByDescending(m => men.Where(o => o != m).Min(o => Vector3.Distance(o.transform.position, m.transform.position))).First();
        Cmd("move Car_player1 " + At(hit.transform.position));
        Assert.False(hit);
        // Drops the destroyed walker.
        men = men.Where(m => m).ToArray();
        // One walker is killed through its health, and another is despawned by moving it 100 units
        // away. Only the two kills pay, so score is 20 and 2 ragdolls and 2 blood decals are left.
        men[0].GetComponent<Player>().health = 0;
        Cmd("wait 0.1");
        Assert.False(men[0]);
        men[1].transform.position += new Vector3(0, 0, 100);
        Cmd("wait 0.1");
        Assert.False(men[1]);
        Assert.Equal(1, rm.botNum);
        Assert.Equal(20, s.gc.scores);
        Assert.Equal(20, s.gc.playerXP);
        Assert.Equal(2, Named("Ragdoll(Clone)"));
        Assert.Equal(2, Named("BloodMan(Clone)") + Named("BloodWoman(Clone)"));
        NoErrors();
    }

    [Fact]
    public void CarsDriveTheirWaypointsBrakeStopHurtAndExplode()
    {
        GameScene s = StartGame();
        // After 2 s the spawner has three cars.
        Cmd("wait 2");
        spawnbotonwp sp = Get("CarSpawner").GetComponent<spawnbotonwp>();
        Assert.Equal(3, All<Car>().Length);
        Assert.Equal(3, sp.countbot);
        Car car = Get("Car_player1").GetComponent<Car>();
        Transform wp = car.current_wp;
        int turns = 0;
        // The loop samples every 0.5 s for 12 s. Each new waypoint must be one of the previous
        // waypoint's next_wps, and at least two changes must happen.
        for (int i = 0; i < 24; i++)
        {
            Cmd("wait 0.5");
            if (car.current_wp == wp) continue;
            Assert.Contains(car.current_wp, wp.GetComponent<WP>().next_wps);
            wp = car.current_wp;
            turns++;
        }
        Assert.True(turns >= 2);

        // At (100, 0.5, -80) the car is in a brake zone at speed 4. At (140, 0.5, -100) it is in
        // the player zone and stays put for 1 s.
        Cmd("move Car_player1 100 0.5 -80");
        Assert.True(car.inBrakeZone);
        Assert.Equal(4, car.agent.speed);
        Cmd("move Car_player1 140 0.5 -100");
        Assert.True(car.inPlayerZone);
        Assert.False(car.inBrakeZone);
        Cmd("wait 1");
        Assert.Equal(new Vector3(140, 0.5f, -100), car.transform.position);
        // Moved out, it drives at 8 again. Putting the player onto it costs 10 health.
        Cmd("move Car_player1 140 0.5 -110");
        Assert.Equal(8, car.agent.speed);
        Cmd("move FPSController " + At(car.transform.position));
        Assert.Equal(90, s.pd.healthCurrent);

        // Zero health blows the car up for 10 score. The spawner's count drops to 2, and a car is
        // respawned within 2.1 s.
        car.player.health = 0;
        Cmd("wait 0.1");
        Assert.False(car);
        Assert.Equal(1, Named(s.gc.explosion.name + "(Clone)"));
        Assert.Equal(10, s.gc.scores);
        Assert.Equal(2, sp.countbot);
        Cmd("wait 2.1");
        Assert.Equal(3, sp.countbot);
        NoErrors();
    }

    [Fact]
    public void CopCarChasesWithSirenAndLightsAndLeavesOneOfficer()
    {
        GameScene s = StartGame();
        Cmd("wait 2");
        Car cop = null;
        // Kills the first car up to 20 times, 2.1 s apart, until a respawned car has the cop flag.
        // The assignment inside the condition keeps the car it found.
        for (int i = 0; i < 20 && (cop = All<Car>().FirstOrDefault(c => c.cop)) == null; i++)
        {
            All<Car>()[0].player.health = 0;
            Cmd("wait 2.1");
        }
        Assert.NotNull(cop);
        // During a chase with the player 20 units away, the siren plays, a light is on and aggro
        // is raised. Within 10 s the car comes within 10 units and spawns its officer.
        s.gc.status = 1;
        Cmd("move FPSController " + At(cop.transform.position + new Vector3(20, 0.5f, 0)));
        Cmd("wait 0.2");
        Assert.True(cop.migalka_sound.isPlaying);
        Assert.True(cop.migalka_red.activeSelf || cop.migalka_blue.activeSelf);
        Assert.True(s.gc.aggroCount >= 1);
        for (int i = 0; i < 20 && !cop.spawncop; i++) Cmd("wait 0.5");
        Assert.True(cop.spawncop);
        Assert.True(Vector3.Distance(cop.transform.position, s.player.transform.position) < 10);
        Cmd("wait 1");
        // One foot officer exists for each car that has spawned one.
        Assert.Equal(All<Car>().Count(c => c.spawncop), All<BotController>().Length);
        Vector3 at = cop.transform.position;
        Cmd("move FPSController " + At(at + new Vector3(-20, 0.5f, 0)));
        Cmd("wait 0.5");
        Assert.NotEqual(at, cop.transform.position);   // the stopped car chases again from 10 to 30 units
        // Far from the car, aggroCount drops to 0 within 1 s.
        Cmd("move FPSController 0 1 0");
        Cmd("wait 1");
        Assert.Equal(0, s.gc.aggroCount);
        // When the chase ends with the player 8 units away, the siren stops.
        Cmd("move FPSController " + At(cop.transform.position + new Vector3(-8, 0.5f, 0)));
        Cmd("wait 0.2");
        s.gc.status = 0;
        Cmd("wait 0.1");
        Assert.False(cop.migalka_sound.isPlaying);
        at = cop.transform.position;
        Cmd("wait 0.5");
        Assert.NotEqual(at, cop.transform.position);   // and drives on when the chase ends
        NoErrors();
    }

    [Fact]
    public void HelicopterFliesPointToPointAndGunsFireThenWait()
    {
        GameScene s = StartGame();
        helicmove heli = Get("Helicopter").GetComponent<helicmove>();
        // Within 2 s the helicopter closes more than 2 units on its current waypoint.
        GameObject target = heli.currWP;
        float far = Vector3.Distance(heli.transform.position, target.transform.position);
        Cmd("wait 2");
        Assert.True(Vector3.Distance(heli.transform.position, target.transform.position) < far - 2);
        Assert.Contains(Get("CombatArea/WP1"), heli.WP);
        foreach (GameObject w in heli.WP)   // each arrival picks another waypoint than the one reached
            for (int i = 0; i < 20; i++)
            {
                // The helicopter is lifted to (0, 50, 0) first so that the move onto the waypoint
                // counts as an arrival. This is repeated 20 times for each waypoint.
                Cmd("move Helicopter 0 50 0");
                heli.currWP = w;
                Cmd("move Helicopter " + At(w.transform.position));
                Assert.NotEqual(w, heli.currWP);
            }
        // The rotor keeps spinning.
        float rotor = Get("Rotor").transform.eulerAngles.y;
        Cmd("wait 0.1");
        Assert.NotEqual(rotor, Get("Rotor").transform.eulerAngles.y);

        // For each gun: with the player 8 units off on x, one bullet appears within 0.1 s, heading
        // towards the player. An immediate second approach fires nothing, but one after a 1 s wait
        // fires again.
        foreach (string gun in new[] { "HelicGun", "TurretGun" })
        {
            int n = Named("Bullet(Clone)");
            Cmd("move FPSController " + At(Get(gun).transform.position + new Vector3(8, 0, 0)));
            Cmd("wait 0.1");
            Assert.Equal(n + 1, Named("Bullet(Clone)"));
            Rigidbody shot = All<Rigidbody>().Last(r => r.name == "Bullet(Clone)");
            Assert.True(Vector3.Dot(shot.velocity, s.player.transform.position - Get(gun).transform.position) > 0);
            Cmd("move FPSController 0 1 0");
            Cmd("move FPSController " + At(Get(gun).transform.position + new Vector3(8, 0, 0)));
            Assert.Equal(n + 1, Named("Bullet(Clone)"));
            Cmd("move FPSController 0 1 0");
            Cmd("wait 1");
            Cmd("move FPSController " + At(Get(gun).transform.position + new Vector3(8, 0, 0)));
            Assert.Equal(n + 2, Named("Bullet(Clone)"));
        }
        // The turret head keeps turning.
        Quaternion head = Get("TurretHead").transform.localRotation;
        Cmd("wait 0.5");
        Assert.NotEqual(head, Get("TurretHead").transform.localRotation);
        NoErrors();
    }

    [Fact]
    public void BoatTakesThePlayerAboardMovesOnTheAxesAndSetsAshore()
    {
        GameScene s = StartGame();
        Boat boat = Get("Boat").GetComponent<Boat>();
        Transform btn = Get("BOATBTN").transform;
        // The exit button is hidden at zero scale while ashore.
        Assert.Equal(Vector3.zero, btn.localScale);
        // Walking to (-60, 1, 0) boards the boat. Gravity, head bob and footstep audio are turned
        // off and the button is shown.
        Cmd("move FPSController -60 1 0");
        Assert.True(boat.inBoat);
        Assert.False(s.player.GetComponent<Rigidbody>().useGravity);
        Assert.False(s.player.GetComponent<FirstPersonController>().m_UseHeadBob);
        Assert.False(s.player.GetComponent<AudioSource>().enabled);
        Assert.Equal(Vector3.one, btn.localScale);
        // 2 s of Vertical input carries the boat past z 5. 1 s of Horizontal turns it past 20°,
        // and the player rides 0.3 above it.
        Cmd("axis Vertical 1");
        Cmd("wait 2");
        Cmd("axis Vertical 0");
        Assert.True(boat.transform.position.z > 5);
        Cmd("axis Horizontal 1");
        Cmd("wait 1");
        Cmd("axis Horizontal 0");
        Assert.True(boat.transform.eulerAngles.y > 20);
        Assert.Equal(boat.transform.position + new Vector3(0, 0.3f, 0), s.player.transform.position);

        // The button sets the player ashore and restores gravity, head bob, audio and the hidden
        // button.
        Cmd("click BOATBTN onClick");
        Assert.False(boat.inBoat);
        Assert.True(s.player.GetComponent<Rigidbody>().useGravity);
        Assert.True(s.player.GetComponent<FirstPersonController>().m_UseHeadBob);
        Assert.True(s.player.GetComponent<AudioSource>().enabled);
        Assert.Equal(Vector3.zero, btn.localScale);
        // Walking straight back onto the boat does not board it. After 5 s the same walk does.
        Cmd("move FPSController -80 1 0");
        Cmd("move FPSController " + At(boat.transform.position));
        Assert.False(boat.inBoat);
        Cmd("move FPSController -80 1 0");
        Cmd("wait 5");
        Cmd("move FPSController " + At(boat.transform.position));
        Assert.True(boat.inBoat);
        NoErrors();
    }
}
