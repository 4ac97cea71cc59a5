// The building jobs: placing buildings, the underwater base's doors and modules, the castle mission and the stations.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins with StartGame and ends with NoErrors. A save is checked by clicking BtnSave,
/// then calling Restart and StartGame and looking at the reloaded scene.
/// </summary>
public class BuildingTests : GameTest
{
    /// <summary>
    /// Positions are floats, so they are compared within 0.01 rather than exactly; the failure
    /// message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

    /// <summary>
    /// The player at (3, 1, 8) picks the BBox from the inventory. The preview object stays at y
    /// -1000 until the RotationSlider is set to 90. After 0.1 s it sits at (5.44, 0, 10.88), turned
    /// 90 degrees.
    /// </summary>
    [Fact]
    public void BuildingIsPreviewedOnTheGridPlacedSavedAndComesBackWithItsLoot()
    {
        GameScene s = StartGame();
        s.gc.LootTheItem(ItemType.BBox);
        s.gc.LootTheItem(ItemType.Wood);
        s.gc.LootTheItem(ItemType.Wood);
        Cmd("move FPSController 3 1 8");
        Cmd("click BtnInventory onClick");
        Cmd("click Backpack/BBoxInventoryItem(Clone) ItemClick");
        Assert.False(s.gc.inventorypanel.activeSelf);
        GameObject box = s.gc.creator.obj;
        Assert.Equal(-1000, box.transform.position.y);
        Assert.Equal("BBoxMesh", s.gc.creator.GetComponent<MeshFilter>().mesh.name);
        Assert.Contains("PlayingPanel/BtnCreator: [button]", Screen());
        Assert.Contains("PlayingPanel/RotationSlider: slider=0", Screen());
        Cmd("click RotationSlider set_value 90");
        Cmd("wait 0.1");
        Near(new Vector3(5.44f, 0, 10.88f), s.gc.creator.transform.position);
        Assert.Equal(90, s.gc.creator.transform.eulerAngles.y, 1);

        // Placing the box leaves it where the preview was and removes BBox from the backpack. It
        // adds a build entry pointing at the same object, shrinks the creator to zero scale and
        // hides BtnCreator.
        Cmd("click BtnCreator onClick");
        Near(new Vector3(5.44f, 0, 10.88f), box.transform.position);
        Assert.Equal(90, box.transform.eulerAngles.y, 1);
        Assert.False(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.BBox));
        Assert.Contains(s.gc.buildsaver.builds, b => b.it == ItemType.BBox && b.G_O == box);
        Assert.Equal(Vector3.zero, s.gc.creator.transform.localScale);
        Assert.DoesNotContain("BtnCreator", Screen());

        // From beside the box, clicking the backpack's Wood entry in the box panel before saving
        // leads to a count of 2 in the box after the reload, matching the two Wood looted at the
        // start.
        Cmd("move FPSController 5.4 1 10");
        Cmd("click BtnLoot onClick");
        Cmd("click BoxPanel/BackpackBox/WoodInventoryItem(Clone) ItemClick");
        Cmd("click BtnCloseBox onClick");
        Cmd("click BtnSave onClick");

        Restart();
        s = StartGame();
        // The short wait lets the reloaded scene run before the saved box is looked up by name.
        Cmd("wait 0.2");
        box = Get("BBox(Clone)");
        Near(new Vector3(5.44f, 0, 10.88f), box.transform.position);
        Cmd("move FPSController 5.4 1 10");
        Cmd("click BtnLoot onClick");
        Assert.Contains("BoxPanel/BoxItems/WoodInventoryItem(Clone)/Count: text=\"2\"", Screen());
        NoErrors();
    }

    /// <summary>
    /// A door is at (60, -25, 4.2). Entering puts the player on Door0's inside spot, out of water.
    /// Leaving puts them on the outside spot, back in water.
    /// </summary>
    [Fact]
    public void BaseDoorShowsEnterOutsideExitAndBuildInsideAndBuildModeAimsTheCamera()
    {
        GameScene s = StartGame();
        Cmd("move FPSController 60 -25 4.2");
        Assert.Contains("BtnEnterStation", Screen());
        Assert.DoesNotContain("BtnExitStation", Screen());
        Cmd("click BtnEnterStation onClick");
        Near(Get("UnderwaterBase/Door0/Sides/Inside").transform.position, s.player.transform.position);
        Assert.False(s.player.GetComponent<SwimmingController>().inWater);
        Assert.DoesNotContain("BtnEnterStation", Screen());
        Assert.Contains("BtnExitStation", Screen());
        Assert.Contains("BtnBuildingMode", Screen());

        Vector3 normal = s.camera.transform.localPosition;
        Cmd("click BtnBuildingMode onClick");
        Transform exit = Get("UnderwaterBase/Door0/Exit").transform;
        Assert.True(s.wc.BaseBuilderPanel.activeSelf);
        Assert.Same(exit, s.baseConstructor.Source);
        // Building mode moves the camera to the door's building-mode point and aims it within 1
        // degree of Door0/Exit, which also becomes the constructor's Source. Leaving building mode
        // puts the camera's local position back to where it was.
        Near(s.nearDoor.FPSCameraBuildingMode.position, s.camera.transform.position);
        Assert.True(Vector3.Angle(s.camera.transform.forward, exit.position - s.camera.transform.position) < 1);
        Cmd("click BtnExitBuildingMode onClick");
        Near(normal, s.camera.transform.localPosition);
        Assert.False(s.wc.BaseBuilderPanel.activeSelf);

        Cmd("click BtnExitStation onClick");
        Near(Get("UnderwaterBase/Door0/Sides/Outside").transform.position, s.player.transform.position);
        Assert.True(s.player.GetComponent<SwimmingController>().inWater);
        Assert.Contains("BtnEnterStation", Screen());
        Cmd("move FPSController 60 -25 20");
        // The word "Station" alone covers both BtnEnterStation and BtnExitStation. Once out of
        // reach at z 20, neither shows and DoorsAround is back to 0.
        Assert.DoesNotContain("Station", Screen());
        Assert.Equal(0, s.nearDoor.DoorsAround);
        NoErrors();
    }

    /// <summary>
    /// This is the shared way into building mode for the module tests. It checks nothing itself, so
    /// it relies on the door position asserted by the door test.
    /// </summary>
    void OpenBuildingMode()
    {
        Cmd("move FPSController 60 -25 4.2");
        Cmd("click BtnEnterStation onClick");
        Cmd("click BtnBuildingMode onClick");
    }

    [Fact]
    public void ModuleKeysPutTheChosenDoorOnTheSourceDoorAndBuildKeepsIt()
    {
        GameScene s = StartGame();
        Cmd("click BtnInventory onClick");
        Cmd("click BtnCloseInventory onClick");
        OpenBuildingMode();
        Cmd("click RecipeU_Corridor_I onClick");
        Assert.Equal(ItemType.U_Corridor_I, s.baseConstructor.recipeDetailsBuildings.recipe.result);
        Vector3 source = s.baseConstructor.Source.position;
        // The assertions pin down these keys. B attaches door 0 of the new module to the Source
        // position. D swaps in a fresh clone with door 1 there. Q records the module as a build. T
        // leaves it and starts a second one on door 0.
        Cmd("press B");
        MyDoors module = Object.FindObjectsOfType<MyDoors>().Single(d => d.name == "U_Corridor_I(Clone)");
        Near(source, module.Doors[0].transform.position);
        Cmd("press D");
        // The Unity-style Object converts to false once destroyed, so this proves D removed the
        // earlier clone rather than moving it. The module is then looked up again.
        Assert.False(module);
        module = Object.FindObjectsOfType<MyDoors>().Single(d => d.name == "U_Corridor_I(Clone)");
        Near(source, module.Doors[1].transform.position);
        Cmd("press Q");
        Assert.Contains(s.gc.buildsaver.builds, b => b.it == ItemType.U_Corridor_I && b.G_O == module.gameObject);

        Cmd("press T");
        MyDoors[] built = Object.FindObjectsOfType<MyDoors>().Where(d => d.name == "U_Corridor_I(Clone)").ToArray();
        Assert.Equal(2, built.Length);
        MyDoors second = built.Single(d => d != module);
        Near(source, second.Doors[0].transform.position);
        // Two corridor builds are counted after T, so the module finished by Q and the one T built
        // are both kept.
        Assert.Equal(2, s.gc.buildsaver.builds.Count(b => b.it == ItemType.U_Corridor_I));

        // The inventory's recipes still show afterwards.
        Cmd("click BtnExitBuildingMode onClick");
        Cmd("click BtnInventory onClick");
        Assert.Contains("RecipeDetails/Name: text=\"Campfire\"", Screen());
        NoErrors();
    }

    [Fact]
    public void DoorChoiceWrapsAndVerticalExitsUseTheBottomOrTopDoors()
    {
        GameScene s = StartGame();
        OpenBuildingMode();
        Cmd("click RecipeU_SmallRoom onClick");
        Vector3 source = s.baseConstructor.Source.position;
        Cmd("press B");
        Cmd("press A");
        // The module is found afresh each time because a key press can replace the clone, as D did
        // in the previous test.
        MyDoors Module() { return Object.FindObjectsOfType<MyDoors>().Single(d => d.name == "U_SmallRoom(Clone)"); }
        // After B picks door 0, A steps back and wraps round to the last side door, index 3.
        Near(source, Module().Doors[3].transform.position);
        // The vertical-exit flags are set straight on the constructor, with no UI step. With the
        // top exit set, the module hangs from its bottom door. With the bottom exit set, it hangs
        // from its top door. The top flag is cleared first, so only one flag is on at a time.
        s.baseConstructor.isVerticalExitTop = true;
        Cmd("press B");
        Near(source, Module().BotDoors[0].transform.position);
        s.baseConstructor.isVerticalExitTop = false;
        s.baseConstructor.isVerticalExitBot = true;
        Cmd("press B");
        Near(source, Module().TopDoors[0].transform.position);
        NoErrors();
    }

    [Fact]
    public void CastlePartsRiseFromTheItemsUntilTheNextMissionAndComeBackAfterRestart()
    {
        GameScene s = StartGame();
        for (int i = 0; i < 6; i++) s.gc.LootTheItem(ItemType.WallSection);
        for (int i = 0; i < 9; i++) s.gc.LootTheItem(ItemType.Stone);
        Cmd("move FPSController -40 1 40");
        Assert.Contains("BtnStation", Screen());
        Cmd("click BtnStation onClick");
        // One click moves WallSection from 6 to 4 and Stone from 9 to 6, so each part costs 2
        // walls and 3 stones. Three clicks use up both stacks, and a count of zero drops the key
        // from itemsDictionary.
        Assert.True(s.gc.castleNew.Take(4).All(p => p.activeSelf));
        Assert.False(s.gc.castleNew[4].activeSelf);
        Assert.False(s.gc.castleOld.activeSelf);
        Assert.False(s.gc.kozli[3].activeSelf);
        Assert.True(s.gc.kozli[4].activeSelf);
        Assert.Equal(4, InventoryBackpack.Instance.itemsDictionary[ItemType.WallSection].count);
        Assert.Equal(6, InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        Assert.False(s.gc.NextMission.activeSelf);
        Cmd("click BtnStation onClick");
        Cmd("click BtnStation onClick");
        Assert.True(s.gc.castleNew.All(p => p.activeSelf));
        Assert.True(s.gc.kozli.All(k => !k.activeSelf));
        Assert.False(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.WallSection));
        Assert.True(s.gc.NextMission.activeSelf);

        Cmd("click BtnNextMission onClick");
        Assert.False(s.gc.NextMission.activeSelf);
        // Moving to the next mission is stored in PlayerPrefs: CurrLvl becomes 1 and Castle
        // becomes 3. After the reload the finished castle and the hidden kozli stay as they were.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrLvl"));
        Assert.Equal(3, PlayerPrefs.GetInt("Castle"));
        Cmd("click BtnSave onClick");

        Restart();
        s = StartGame();
        Assert.Equal(1, s.gc.CurrentLevel);
        Assert.True(s.gc.castleNew.All(p => p.activeSelf));
        Assert.True(s.gc.kozli.All(k => !k.activeSelf));

        // The next mission's build counts past the last part; a game saved then still starts.
        for (int i = 0; i < 2; i++) s.gc.LootTheItem(ItemType.WallSection);
        for (int i = 0; i < 3; i++) s.gc.LootTheItem(ItemType.Stone);
        Cmd("move FPSController 0 1 0");
        Cmd("move FPSController -40 1 40");
        Cmd("click BtnStation onClick");
        // The restart leaves the player elsewhere, so they walk away and back to the station. With
        // 2 walls and 3 stones one more click raises kPrefs to 15.
        Assert.Equal(15, s.gc.kPrefs);
        Assert.True(s.gc.NextMission.activeSelf);
        Cmd("click BtnSave onClick");
        Restart();
        s = StartGame();
        // Finding Fists in the backpack after this last reload is the test's check that the saved
        // game loaded.
        Assert.True(InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
        NoErrors();
    }

    /// <summary>
    /// Nineteen corridors and one SmallRoom make 20 modules before the save. The corridor built
    /// after the load is the 21st, and the SmallRoom, built last, must still be among the builds,
    /// so the oldest one was replaced.
    /// </summary>
    [Fact]
    public void ModulesPastTheLastSlotReplaceTheOldestAlsoAfterALoad()
    {
        GameScene s = StartGame();
        Cmd("wait 0.3");
        OpenBuildingMode();
        Cmd("click RecipeU_Corridor_I onClick");
        for (int i = 0; i < 19; i++) Cmd("press T");
        Cmd("click RecipeU_SmallRoom onClick");
        Cmd("press T");
        Cmd("click BtnSave onClick");

        Restart();
        s = StartGame();
        Cmd("wait 0.3");
        OpenBuildingMode();
        Cmd("click RecipeU_Corridor_I onClick");
        Cmd("press T");
        Assert.Contains(s.gc.buildsaver.builds, b => b.it == ItemType.U_SmallRoom);
        NoErrors();
    }

    /// <summary>
    /// Two walls and one stone are not enough. The timed message starts at 5 and is gone after 5.1
    /// s, nothing is taken, kPrefs stays 0 and the old castle still shows.
    /// </summary>
    [Fact]
    public void CastleWithoutTheItemsShowsTheTimedMessageAndCountsNoPart()
    {
        GameScene s = StartGame();
        s.gc.LootTheItem(ItemType.WallSection);
        s.gc.LootTheItem(ItemType.WallSection);
        s.gc.LootTheItem(ItemType.Stone);
        Cmd("move FPSController -40 1 40");
        Cmd("click BtnStation onClick");
        Assert.Contains("NonDynamiteMessage/BombTimer: text=\"Bomb set  \\n5\"", Screen());
        Assert.Equal(2, InventoryBackpack.Instance.itemsDictionary[ItemType.WallSection].count);
        Assert.Equal(0, s.gc.kPrefs);
        Assert.True(s.gc.castleOld.activeSelf);
        Cmd("wait 5.1");
        Assert.False(s.gc.NonDynamiteMessage.activeSelf);

        // With 3 stones the same click succeeds and kPrefs becomes 4, yet the fifth new part stays
        // hidden. At z 60 the station button goes away.
        s.gc.LootTheItem(ItemType.Stone);
        s.gc.LootTheItem(ItemType.Stone);
        Cmd("click BtnStation onClick");
        Assert.Equal(4, s.gc.kPrefs);
        Assert.False(s.gc.castleNew[4].activeSelf);
        Cmd("move FPSController -40 1 60");
        Assert.DoesNotContain("BtnStation", Screen());
        NoErrors();
    }

    [Fact]
    public void StationsTakeASpotByCountOrTheSavedOneAndDestroyedOnesAreGone()
    {
        GameScene s = StartGame();
        // Each station spawns at one of three spots: station0 at spots 0-2, station1 at 3-5,
        // station2 at 6-8.
        Vector3 Spot(int i) { return s.gc.stations[i].transform.position; }
        Assert.Contains(Get("station0").transform.position, new[] { Spot(0), Spot(1), Spot(2) });
        Assert.Contains(Get("station1").transform.position, new[] { Spot(3), Spot(4), Spot(5) });
        Assert.Contains(Get("station2").transform.position, new[] { Spot(6), Spot(7), Spot(8) });
        Cmd("click station0 activate");
        Assert.True(s.gc.DynamiteMessage.activeSelf);
        // After station0 is activated, the broken installation is placed on spot 2.
        Cmd("click BrokenInstallation BrokenStationTransform");
        Assert.Equal(Spot(2), Get("BrokenInstallation").transform.position);

        Cmd("move station0 7 0 9");
        Cmd("move station1 11 0 13");
        Cmd("click BtnSave onClick");
        // ST3D is written straight to PlayerPrefs after the save click. After the reload, station2
        // no longer exists, the moved stations keep their saved positions, and station1's beacon
        // follows station1.
        PlayerPrefs.SetInt("ST3D", 1);
        Restart();
        StartGame();
        Assert.Equal(new Vector3(7, 0, 9), Get("station0").transform.position);
        Assert.Equal(new Vector3(11, 0, 13), Get("station1").transform.position);
        Assert.Equal(new Vector3(11, 0, 13), Get("station1Beacon").transform.position);
        Assert.Null(GameObject.Find("station2"));
        NoErrors();
    }
}
