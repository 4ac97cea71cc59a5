// The survival jobs: stats, death and a new life, day and night, sleep, the HUD, water, weather and pause.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// Exercises the survival systems on the live scene. The tests set stats directly, advance game
/// time with wait, and move the player to y -22, which puts it under water. Most checks are rates:
/// a test sets a value, waits a known span and compares against the value expected after that span.
/// JoystickShown counts the joystick as visible only when its Canvas and its image are both
/// enabled, and death, sleep and pause turn that off.
/// </summary>
public class SurvivalTests : GameTest
{
    static bool JoystickShown(GameScene s) { return s.gc.joy.GetComponent<Canvas>().enabled && s.gc.joystickImage.enabled; }

    [Fact]
    public void StatsRegenerateDrainAndHurtWhenEmpty()
    {
        GameScene s = StartGame();
        // In one second energy rises from 50 to 52 and water falls from 50 to 49.8. Fullness at
        // 0.01 empties and then costs health, starts the red effect and adds the hungry line.
        s.pd.energyCurrent = 50; s.pd.fulnessCurrent = 0.01f; s.pd.waterCurrent = 50;
        Cmd("wait 1");
        Assert.Equal(52, s.pd.energyCurrent, 1);
        Assert.Equal(49.8f, s.pd.waterCurrent, 1);
        Assert.Equal(0, s.pd.fulnessCurrent);
        Assert.True(s.pd.healthCurrent < 100);
        Assert.True(s.pd.redEffectAnimator.GetBool("AnimateRed"));
        Assert.Contains("BarWater/Indicator: image=- fill=0.49", Screen());
        Assert.Contains("LootJournal/Text: text=\"I am hungry\\n\"", Screen());

        // Gains far above the maximum are capped at 100 and start the green effect.
        s.pd.ChangeStats(500, 500, 500, 0, 500);
        Assert.True(s.pd.redEffectAnimator.GetBool("AnimateGreen"));
        Assert.Equal(100, s.pd.healthCurrent);
        Assert.Equal(100, s.pd.waterCurrent);

        // Two seconds under water take oxygen from 100 to 94, which is three per second, and one
        // second back on land refills it.
        Cmd("move FPSController 0 -22 0");
        Cmd("wait 2");
        Assert.True(s.pd.underwaterCamera.isUnder);
        Assert.Equal(94, s.pd.oxygenCurrent, 0);
        Cmd("move FPSController 0 1 0");
        Cmd("wait 1");
        Assert.Equal(100, s.pd.oxygenCurrent);

        // Two bullet pickups are looted so the pistol has ammo. The expected HUD text is built
        // from the pistol's own magazine fields.
        s.gc.LootTheItem(ItemType.Pistol);
        s.gc.LootTheItem(ItemType.PostolBullet);
        s.gc.LootTheItem(ItemType.PostolBullet);
        s.gc.Equip(ItemType.Pistol);
        Cmd("wait 0.1");
        Weapon pistol = s.wc.weapons[3];
        Assert.Equal(pistol.bulletsInMag + " / " + pistol.bulletsMag * 12, s.pd.WeaponStats.text);
        Assert.Contains("WeaponStats: text=\"" + s.pd.WeaponStats.text + "\"", Screen());

        // A scene without a water bar, as Awake allows, still updates the stats.
        s.pd.barWater = null;
        // Pressing P must still set scores to 1000000 after barWater has been cleared.
        Cmd("press P");
        Assert.Equal(1000000, s.gc.scores);
        NoErrors();
    }

    [Fact]
    public void HungerRepeatsEveryHungryTimeAndEmptyWaterOrOxygenHurts()
    {
        GameScene s = StartGame();
        // A journal baseTime of 100 keeps the hungry lines on record while the interval is
        // measured. Fullness 20 raises the line once, and it comes again only after 20 seconds: it
        // is missing at 19.9 and present at 20.1.
        s.gc.lootJournal.baseTime = 100;
        s.pd.fulnessCurrent = 20;
        Cmd("wait 0.1");
        int Hungry() { return s.gc.lootJournal.messages.FindAll(m => m.text == "I am hungry").Count; }
        Assert.Equal(1, Hungry());
        Cmd("wait 19.8");
        Assert.Equal(1, Hungry());
        Cmd("wait 0.2");
        Assert.Equal(2, Hungry());

        // With water empty and health 50, one second costs 0.2 health. Empty oxygen under water
        // costs more than one point in a second.
        s.pd.fulnessCurrent = 100; s.pd.waterCurrent = 0; s.pd.healthCurrent = 50;
        Cmd("wait 1");
        Assert.Equal(49.8f, s.pd.healthCurrent, 2);
        s.pd.waterCurrent = 100; s.pd.oxygenCurrent = 0;
        Cmd("move FPSController 0 -22 0");
        Cmd("wait 1");
        Assert.True(s.pd.healthCurrent < 49);
    }

    [Fact]
    public void DeathPricesANewLifeThatTheScoresBuyBackAndAWinShowsTheWinScreen()
    {
        GameScene s = StartGame();
        s.gc.scores = 450;
        // Dying with 450 scores prices a new life at 750. It plays the death sound, shows the lose
        // screen, and stops both the player and time.
        s.pd.ChangeHealth(-200);
        Cmd("wait 0.1");
        Assert.False(s.pc.isActive);
        Assert.Equal(750, s.gc.scoresToNewLife);
        Assert.True(Get("sndDie").GetComponent<AudioSource>().isPlaying);
        Assert.True(s.gc.ScreenLose.activeSelf);
        Assert.False(JoystickShown(s));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ScreenLose/TextToNewLife: text=\"750\"", Screen());

        // At 450 scores the purchase is refused. At 800 it pays 750, leaving 50, restores health
        // to 100 and resumes play.
        Cmd("click BtnNewLife onClick");
        Assert.True(s.gc.ScreenLose.activeSelf);
        Assert.Equal(450, s.gc.scores);
        Assert.Equal(0, s.pd.healthCurrent);

        s.gc.scores = 800;
        Cmd("click BtnNewLife onClick");
        Assert.False(s.gc.ScreenLose.activeSelf);
        Assert.Equal(50, s.gc.scores);
        Assert.Equal(100, s.pd.healthCurrent);
        Assert.True(s.pc.isActive);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameState.Play, s.pd.gameState);
        Assert.True(JoystickShown(s));

        // Win shows the win screen instead of the lose screen and stops the player again.
        Cmd("click FPSController Win");
        Assert.True(s.gc.ScreenWin.activeSelf);
        Assert.False(s.gc.ScreenLose.activeSelf);
        Assert.False(s.pc.isActive);
    }

    [Fact]
    public void DayNightTurnsTheSunAndCountsDaysOnTheLoseScreen()
    {
        GameScene s = StartGame();
        DayNightSurvival dn = s.dayNight;
        // Speed 100 makes the cycle quick enough to test. If after 0.9 seconds the z angle is 90,
        // then time is |90 − 180| / 180 = 0.5: sun intensity, sun red and ambient green are all
        // 0.5, and exposure is 0.1 + 0.5 × 0.5 = 0.35.
        dn.speed = 100;
        Cmd("wait 0.9");
        float angle = dn.transform.eulerAngles.z, time = Mathf.Abs(angle - 180) / 180;
        Assert.InRange(angle, 85, 115);
        Assert.Equal(time, dn.time, 3);
        Assert.Equal(time, dn.sun.intensity, 3);
        Assert.Equal(time, dn.sun.color.r, 3);
        Assert.Equal(time, RenderSettings.ambientLight.g, 3);
        Assert.Equal(0.1f + 0.5f * time, dn.skybox.GetFloat("_Exposure"), 3);

        // Day 2 is reached by 3.9 seconds and day 3 by 7.5 seconds, and the lose screen reports
        // that day count.
        Cmd("wait 3");
        Assert.Equal(2, dn.day);
        Assert.Contains("TextDay: text=\"2\"", Screen());
        Cmd("wait 3.6");
        Assert.Equal(3, dn.day);
        s.pd.ChangeHealth(-100);
        Cmd("wait 0.1");
        Assert.Contains("ScreenLose/TextSurvived: text=\"You survived 3 days\"", Screen());
    }

    [Fact]
    public void SleepingInTheBedRestoresHealthAndEnergy()
    {
        GameScene s = StartGame();
        // The sleep button shows only near the bed at x 8.
        Cmd("move FPSController 8 1 0");
        Assert.Contains("BtnSleep: [button]", Screen());
        Cmd("move FPSController 0 1 0");
        Assert.DoesNotContain("BtnSleep", Screen());
        Cmd("move FPSController 8 1 0");
        s.pd.healthCurrent = 30; s.pd.energyCurrent = 10;
        // Sleeping hides the joystick and the button and animates the dots. Health is unchanged
        // when the fade reaches black at 3 seconds, and by 6.1 seconds health and energy are full
        // and the second fader has cleared.
        Cmd("click BtnSleep onClick");
        Assert.False(JoystickShown(s));
        Assert.False(s.gc.btnSleep.activeSelf);
        Assert.Contains("TextSleeping: text=\"Sleeping.\"", Screen());
        Cmd("wait 0.5");
        Assert.Contains("TextSleeping: text=\"Sleeping..\"", Screen());
        Cmd("wait 2.5");
        Assert.Equal(1, s.gc.faderBlack1.color.a, 2);
        Assert.Equal(30, s.pd.healthCurrent, 0);
        Cmd("wait 3.1");
        Assert.Equal(100, s.pd.healthCurrent);
        Assert.Equal(100, s.pd.energyCurrent);
        Assert.False(s.gc.textSleeping.activeSelf);
        Assert.Equal(0, s.gc.faderBlack2.color.a, 2);
        Assert.True(JoystickShown(s));
        NoErrors();
    }

    [Fact]
    public void HudShowsXpLevelScoresStatsAndHidesItsMessages()
    {
        GameScene s = StartGame();
        // 80 XP reach level 2, with 150 as the next threshold and 75 as the current level's start,
        // and 50 more XP stay within level 2. The bar fill of 0.73 matches (130 − 75) / (150 − 75)
        // = 55 / 75.
        Cmd("click GameController PlayerXPAdd 80");
        Assert.Equal(2, s.gc.playerLVL);
        Assert.Equal(150, s.gc.playerXPtogetLVL);
        Assert.Equal(75, s.gc.playerXPtogetLVLprev);
        Cmd("click GameController PlayerXPAdd 50");
        Assert.Equal(2, s.gc.playerLVL);
        s.gc.scores = 120;
        Cmd("wait 0.1");
        string screen = Screen();
        Assert.Contains("XP: text=\"130/150\"", screen);
        Assert.Contains("XPBar: image=- fill=0.73", screen);
        Assert.Contains("Level: text=\"2\"", screen);
        Assert.Contains("Scores: text=\"120\"", screen);
        Assert.Contains("ResourceBar/Text", screen);

        // The info grid shows current over maximum values, and Gold shows the scores. Food at 99
        // shows that fullness has already dropped a little since the start.
        s.pd.energyCurrent = 40;
        Cmd("click BtnInventory onClick");
        screen = Screen();
        Assert.Contains("InfoGrid/Health: text=\"100/100\"", screen);
        Assert.Contains("InfoGrid/Energy: text=\"40/100\"", screen);
        Assert.Contains("InfoGrid/Food: text=\"99/100\"", screen);
        Assert.Contains("InfoGrid/Oxygen: text=\"100/100\"", screen);
        Assert.Contains("InfoGrid/Gold: text=\"120\"", screen);
        Cmd("click BtnCloseInventory onClick");

        // First is added at 0 seconds and Second at 2 seconds, and First is gone by 3 seconds. By
        // 6 seconds the journal, the resource bar and the history phrase are all hidden.
        s.gc.lootJournal.AddText("First", true);
        Cmd("wait 2");
        s.gc.lootJournal.AddText("Second");
        Assert.Contains("LootJournal/Text: text=\"First\\nSecond\\n\"", Screen());
        Cmd("wait 1");
        Assert.Contains("LootJournal/Text: text=\"Second\\n\"", Screen());
        Cmd("wait 3");
        Assert.False(s.gc.lootJournal.gameObject.activeSelf);
        Assert.False(Get("ResourceBar").activeSelf);
        Assert.False(Get("ResourceBar/Indicator").activeSelf);
        Assert.False(Get("HistoryPhrase").activeSelf);

        // When shown again by hand, the resource bar and history phrase stay up for 3.9 seconds
        // and are hidden by 5.1 seconds.
        Get("ResourceBar").SetActive(true);
        Get("HistoryPhrase").SetActive(true);
        Cmd("wait 3.9");
        Assert.True(Get("ResourceBar/Indicator").activeSelf);
        Assert.True(Get("HistoryPhrase").activeSelf);
        Cmd("wait 1.2");
        Assert.False(Get("ResourceBar").activeSelf);
        Assert.False(Get("HistoryPhrase").activeSelf);
        NoErrors();
    }

    [Fact]
    public void WaterDrainsAndDivingSwitchesTheUnderwaterScene()
    {
        GameScene s = StartGame();
        WaterFX fx = s.player.GetComponent<WaterFX>();
        UnderwaterCamera uc = s.pd.underwaterCamera;
        // At y -1 the player is in shallow water: energy drops by 8 in one second, health is
        // untouched, and the water sound replaces the footsteps.
        Cmd("move FPSController 0 -1 0");
        Cmd("wait 1");
        Assert.Equal(92, s.pd.energyCurrent, 0);
        Assert.Equal(100, s.pd.healthCurrent);
        Assert.Equal(1, fx.sndWaterFX.volume);
        Assert.Equal(0, fx.sndSteps.volume);
        Assert.False(uc.isUnder);

        // With energy empty, health falls to about 92 in 1.1 seconds, with the damage sound and
        // the red fader. The fader still clears to zero while the game is paused.
        s.pd.energyCurrent = 0;
        Cmd("wait 1.1");
        Assert.Equal(92.3f, s.pd.healthCurrent, 0);
        Assert.True(fx.sndDamage.isPlaying);
        Assert.InRange(fx.faderRed.GetComponent<Image>().color.a, 0.5f, 1);
        s.gc.SetPause(true);
        Cmd("wait 0.5");
        Assert.True(fx.faderRed.GetComponent<Image>().color.a <= 0);
        s.gc.SetPause(false);

        // With NeedEffects on, diving also enables bloom. Under water the scene shows corals,
        // underwater fog, a solid-colour clear, a far clip of 25 and the underwater sound.
        // Surfacing reverses each of these, with a far clip of 85 and the seagull playing.
        uc.NeedEffects = true;
        Cmd("move FPSController 0 -22 0");
        Assert.True(uc.isUnder);
        Assert.True(Get("corals").activeSelf);
        Assert.True(uc.WaterDown.activeSelf);
        Assert.True(s.pd.goBarOxygen.activeSelf);
        Assert.Equal(uc.fogColorUnder, RenderSettings.fogColor);
        Assert.Equal(CameraClearFlags.SolidColor, s.camera.clearFlags);
        Assert.Equal(25, s.camera.farClipPlane);
        Assert.True(s.camera.GetComponent<AudioSource>().isPlaying);
        Assert.True(s.camera.GetComponent<BloomOptimized>().enabled);

        Cmd("move FPSController 0 1 0");
        Assert.False(uc.isUnder);
        Assert.False(Get("corals").activeSelf);
        Assert.False(uc.WaterDown.activeSelf);
        Assert.False(s.pd.goBarOxygen.activeSelf);
        Assert.Equal(uc.fogColorOver, RenderSettings.fogColor);
        Assert.Equal(CameraClearFlags.Skybox, s.camera.clearFlags);
        Assert.Equal(85, s.camera.farClipPlane);
        Assert.True(uc.seagull.isPlaying);
        Assert.False(s.camera.GetComponent<BloomOptimized>().enabled);
        Assert.Equal(0, fx.sndWaterFX.volume);
        Assert.Equal(1, fx.sndSteps.volume);
        NoErrors();
    }

    [Fact]
    public void WeatherAlternatesRainAndDrySpells()
    {
        GameScene s = StartGame();
        Rain rain = Get("Weather").GetComponent<Rain>();
        GameObject drop = Get("Weather/RainDrop");
        // At x 30, z 40 it is raining: both rain systems play at the player's x and z at height
        // 195, at full volume. Going under water stops and hides the rain, and surfacing starts it
        // again.
        Cmd("move FPSController 30 1 40");
        Assert.True(rain.on);
        Assert.True(rain.prain.isPlaying && rain.prain2.isPlaying);
        Assert.Equal(new Vector3(30, 195, 40), rain.prain.transform.position);
        Assert.Equal(1, rain.aus.volume);
        Cmd("move FPSController 30 -22 40");
        Assert.False(rain.prain.isPlaying);
        Assert.False(rain.prain.gameObject.activeSelf);
        Cmd("move FPSController 30 1 40");
        Assert.True(rain.prain.isPlaying);

        ParticleSystem bubbles = Get("Bubbles").GetComponent<ParticleSystem>();
        Assert.True(bubbles.isPlaying);
        // The drop starts between heights 9 and 9.9 and is destroyed within 4 seconds. The Bubbles
        // system must stop and then start again within 40 seconds.
        Assert.InRange(drop.transform.position.y, 9, 9.9f);
        Cmd("wait 4");
        Assert.False(drop);
        bool stopped = false, again = false;
        for (int i = 0; i < 40 && !again; i++) { Cmd("wait 1"); stopped |= !bubbles.isPlaying; again = stopped && bubbles.isPlaying; }
        Assert.True(again);

        // Waits for three changes of rain.on, checking each second that the rain volume is 1 while
        // raining and 0 otherwise. It fails if this lasts until time 600.
        int flips = 0;
        for (bool was = rain.on; flips < 3; was = rain.on)
        {
            Cmd("wait 1");
            if (rain.on != was) flips++;
            Assert.Equal(rain.on ? 1 : 0, rain.aus.volume);
            Assert.True(Time.time < 600);
        }
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndTurnsEverythingOffAndAggressionFades()
    {
        GameScene s = StartGame();
        // Pause freezes timeScale and the fullness drain and hides the joystick; unpausing
        // restores all three.
        Cmd("click GameController SetPause true");
        float food = s.pd.fulnessCurrent;
        Cmd("wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.Pause, s.pd.gameState);
        Assert.False(JoystickShown(s));
        Assert.Equal(food, s.pd.fulnessCurrent);
        Cmd("click GameController SetPause false");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameState.Play, s.pd.gameState);
        Assert.True(JoystickShown(s));

        // A WP-tagged object and the turret and helicopter objects are built so that
        // TurnEverythingOn reaches each kind. False turns all of them and the player off, and true
        // turns them back on.
        new GameObject("wp").tag = "WP";
        GameObject turret = new GameObject("Turret", typeof(Rigidbody));
        turret.GetComponent<Rigidbody>().isKinematic = true;
        GameObject head = new GameObject("Head", typeof(Rigidbody));
        head.GetComponent<Rigidbody>().isKinematic = true;
        head.transform.SetParent(turret.transform);
        fireturrel fire = head.AddComponent<fireturrel>();
        rotateTurrel turn = head.AddComponent<rotateTurrel>();
        GameObject heli = new GameObject("Helicopter", typeof(Rigidbody));
        helicmove fly = heli.AddComponent<helicmove>();
        helicfire shoot = heli.AddComponent<helicfire>();
        Cmd("click GameController TurnEverythingOn true");
        Assert.True(fire.isActive && turn.isActive && fly.isActive && shoot.isActive);
        Cmd("click GameController TurnEverythingOn false");
        Assert.False(s.pc.isActive || fire.isActive || turn.isActive || fly.isActive || shoot.isActive);
        Cmd("click GameController TurnEverythingOn true");
        Assert.True(s.pc.isActive && fire.isActive && turn.isActive && fly.isActive && shoot.isActive);

        // Aggression 4 sets status 2 and hide. Status is still 2 at 9.9 seconds, and by 10.2
        // seconds both status and aggression are back to 0.
        s.gc.agression = 4;
        Cmd("wait 0.1");
        Assert.Equal(2, s.gc.status);
        Assert.True(s.gc.hide);
        Cmd("wait 9.8");
        Assert.Equal(2, s.gc.status);
        Cmd("wait 0.3");
        Assert.Equal(0, s.gc.status);
        Assert.Equal(0, s.gc.agression);
        NoErrors();
    }
}
