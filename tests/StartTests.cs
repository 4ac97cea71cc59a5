// The build's first job and the start jobs: menu, game start, save and load.
using System.Linq;
using SDKManagement;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers what happens around play: the SDK adapter's init, the level menu built from PlayerPrefs,
/// the intro and tutorial, the starting loadout and HUD, errors in clicked methods, and saving and
/// replaying. Restart keeps the same PlayerPrefs file, which is how saved progress and the seen
/// intro carry over to the next start.
/// </summary>
public class StartTests : GameTest
{
    [Fact]
    public void OneAudienceAdapterFailsOnceAndKeepsItsInfo()
    {
        var adapter = new GameObject("sdk").AddComponent<OneAudienceAdapter>();
        // On this platform Init reports FAILED with its message. A second Init under another name
        // keeps the first info, so the adapter fails only once.
        adapter.Init("OneAudience");
        Assert.Equal("OneAudience", adapter.info.name);
        Assert.Equal(SDKStatus.FAILED, adapter.info.status);
        Assert.Equal("Platform is not supported", adapter.info.message);
        adapter.Init("Other");
        Assert.Equal("OneAudience", adapter.info.name);
    }

    [Fact]
    public void MenuShowsStarsAndLocksAndLoadsOnlyOpenLevels()
    {
        // LevelEnded 2 opens levels 1 to 3. Levels 1 and 2 show their stored star counts, level 3
        // has no entry and shows star0, and levels 4 and 6 show the blocked image with no number.
        PlayerPrefs.SetInt("LevelEnded", 2);
        PlayerPrefs.SetInt("lvl1", 3);
        PlayerPrefs.SetInt("lvl2", 1);
        Restart();
        string screen = Screen();
        Assert.Contains("Level1/Image: image=star3", screen);
        Assert.Contains("Level2/Image: image=star1", screen);
        Assert.Contains("Level3/Image: image=star0", screen);
        Assert.Contains("Level4: image=blocked", screen);
        Assert.Contains("Level6: image=blocked", screen);
        Assert.DoesNotContain("Level4/Number", screen);

        // Loading a locked level stays on the menu. Loading an open level switches to the game
        // scene and stores both the level and the chosen mode in PlayerPrefs.
        Cmd("click MenuManager LoadLevel 4");
        Assert.Equal("menu", Application.loadedLevelName);
        Cmd("click MenuManager SetGameMode 2");
        Cmd("click MenuManager LoadLevel 3");
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(2, PlayerPrefs.GetInt("GAMEMODE"));
    }

    [Fact]
    public void SurvivalSetsLevelTenAndUrlsOpen()
    {
        Cmd("click MenuManager OpenGameURL https://example.com/x");
        Assert.Contains("OpenURL https://example.com/x", output.ToString());
        // The survival mode is loaded as level 10.
        Cmd("click MenuManager LoadSurvival");
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent"));
    }

    [Fact]
    public void FirstStartPlaysIntroThenTutorialOnce()
    {
        GameScene s = StartGame(skipIntro: false);
        Assert.True(s.gc.intro.activeSelf);
        Assert.False(s.gc.ScreenGameGUI.activeSelf);
        Assert.Contains("IntroWindow1", Screen());
        // The first intro window advances on its own within 6.2 seconds, and BtnSkip and
        // SkipCurrentWindow each advance one window. Ending the intro shows the game GUI and the
        // tutorial with time stopped, and removes PlayIntro from the camera.
        Cmd("wait 6.2");
        Assert.Contains("IntroWindow2", Screen());
        Cmd("click Canvas/Intro/BtnSkip onClick");
        Assert.Contains("IntroWindow3", Screen());
        Cmd("click Intro SkipCurrentWindow");
        Assert.False(s.gc.intro.activeSelf);
        Assert.True(s.gc.ScreenGameGUI.activeSelf);
        Assert.True(s.gc.tutor.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Null(s.camera.GetComponent<PlayIntro>());
        Cmd("click Tutor/BtnCloseTutor onClick");
        Assert.Equal(1, Time.timeScale);

        // After a Restart with the same PlayerPrefs file, neither the intro nor the tutorial shows
        // again.
        Restart();
        s = StartGame(skipIntro: false);
        Assert.False(s.gc.intro.activeSelf);
        Assert.False(s.gc.tutor.activeSelf);
        NoErrors();
    }

    [Fact]
    public void GameStartsWithFistsEquippedAndTheHudShowingStats()
    {
        GameScene s = StartGame();
        Assert.Equal(ItemType.Fists, s.wc.currentWeaponType);
        Assert.True(InventoryEquipped.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
        Assert.True(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
        Assert.False(s.gc.inventorypanel.activeSelf);
        Assert.Contains("You picked up a Fists", Screen());
        // The bar needs a frame to redraw; health 50 of 100 then gives a fill of 0.50.
        s.pd.healthCurrent = 50;
        Cmd("wait 0.1");
        Assert.Equal(0.5f, s.pd.barHealth.indicatorImage.fillAmount, 2);
        Assert.Contains("BarHealth/Indicator: image=- fill=0.50", Screen());
        NoErrors();
    }

    [Fact]
    public void AnExceptionInAClickedMethodIsLoggedAndTheProgramGoesOn()
    {
        StartGame();
        // Equipping Map throws KeyNotFoundException, yet Execute still returns true and the error
        // is kept in LastError and Engine.Errors. The next Cmd asserts that LastError is null,
        // which shows the error is cleared on each command.
        Assert.True(Host.Execute("click GameController Equip Map"));
        Assert.NotNull(Host.LastError);
        Assert.StartsWith("KeyNotFoundException: ", Assert.Single(Engine.Errors));
        Cmd("wait 0.1");
    }

    [Fact]
    public void SavedGameComesBackAfterRestart()
    {
        GameScene s = StartGame();
        s.gc.LootTheItem(ItemType.Wood);
        s.gc.LootTheItem(ItemType.Wood);
        s.gc.scores = 120; s.gc.playerXP = 30; s.gc.playerLVL = 2;
        s.pd.healthCurrent = 40;
        Cmd("move FPSController 10 1 20");
        // Saving stores each stack under "item" plus the type's number. The save bar shows full
        // with the text Saved, and it is gone after 4.1 seconds.
        Cmd("click BtnSave onClick");
        Assert.Equal(2, PlayerPrefs.GetInt("item" + (int)ItemType.Wood));
        Assert.Contains("SaveBar/Indicator: image=- fill=1.00", Screen());
        Assert.Contains("SaveText: text=\"Saved\"", Screen());
        Cmd("wait 4.1");
        Assert.DoesNotContain("SaveBar", Screen());

        Restart();
        s = StartGame();
        Assert.Equal(2, InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count);
        Assert.Equal(120, s.gc.scores);
        Assert.Equal(2, s.gc.playerLVL);
        Assert.Equal(30, s.gc.playerXP);
        Assert.Equal(40, s.pd.healthCurrent, 0);
        // The position is compared exactly, and it comes back one unit above the height the player
        // was moved to.
        Assert.Equal(new Vector3(10, 2, 20), s.player.transform.position);
        NoErrors();
    }

    [Fact]
    public void ReplayClearsTheSaveAndReloadsWhileReplayLevelKeepsProgress()
    {
        GameScene s = StartGame();
        s.gc.LootTheItem(ItemType.Stone);
        s.gc.scores = 500; s.gc.playerLVL = 3;
        s.gc.SaveAllItems();
        // ReplayLevel keeps the scores key but deletes the saved items, and a new scene loads
        // within 0.8 seconds.
        s.gc.ReplayLevel();
        Assert.Equal(500, PlayerPrefs.GetInt("scores"));
        Assert.False(PlayerPrefs.HasKey("item" + (int)ItemType.Stone));
        Cmd("wait 0.8");
        Assert.NotSame(s, GameScene.Current);

        s = GameScene.Current;
        // Replay deletes the scores key as well. The reload comes between 0.6 and 0.8 seconds
        // later, and the new scene starts at 0 scores.
        s.gc.Replay();
        Assert.False(PlayerPrefs.HasKey("scores"));
        Cmd("wait 0.6");
        Assert.Same(s, GameScene.Current);
        Cmd("wait 0.2");
        Assert.NotSame(s, GameScene.Current);
        Assert.Equal(0, GameScene.Current.gc.scores);

        GameScene.Current.pc.money = 777;
        // Returning to the menu stores the controller's money in PlayerPrefs.
        Cmd("click BtnMenu onClick");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(777, PlayerPrefs.GetInt("money"));
    }
}
