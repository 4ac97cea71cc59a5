// The inventory jobs: looting, loot boxes, using and equipping items, drag and drop, cooking.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the inventory with the same commands a player uses: it moves the FPSController next to
/// loot spots, clicks buttons and items, and drags between panels. It then checks both the
/// backpack's itemsDictionary counts and the text that Host renders for the screen. Every test
/// starts from StartGame with the intro skipped, and Restart fixes the random seed at 7, so each
/// loot spot and the crate's roll give the same items on every run. Most tests end with NoErrors,
/// so an exception the engine logged along the way fails the test.
/// </summary>
public class InventoryTests : GameTest
{
    /// <summary>
    /// Reads a stack size from the backpack's dictionary. A missing key counts as zero, and so does
    /// an entry that converts to false, so tests can assert on used-up items without a
    /// KeyNotFoundException.
    /// </summary>
    static int Count(ItemType t) { return InventoryBackpack.Instance.itemsDictionary.TryGetValue(t, out InventoryItem i) && i ? i.count : 0; }

    /// <summary>Walks up to a loot object and presses the loot button.</summary>
    void LootAt(int x) { Cmd("move FPSController " + x + " 1 -20"); Cmd("click BtnLoot onClick"); }

    [Fact]
    public void WalkingUpToLootShowsTheButtonAndLootingPutsItInTheBackpack()
    {
        GameScene s = StartGame();
        // At x 30 the player is in reach of the Wood loot. The loot button shows only then, and
        // one click gives two Wood, writes one journal line per piece, hides the button and
        // removes the LootWood object.
        Cmd("move FPSController 30 1 -20");
        Assert.Contains("PlayingPanel/BtnLoot: [button]", Screen());
        Cmd("click BtnLoot onClick");
        Assert.Equal(2, Count(ItemType.Wood));
        Assert.Contains("LootJournal/Text: text=\"You picked up a Wood\\nYou picked up a Wood", Screen());
        Assert.False(s.gc.btnLoot.activeSelf);
        Assert.Null(GameObject.Find("LootWood"));
        Cmd("click BtnInventory onClick");
        Assert.Contains("Backpack/WoodInventoryItem(Clone)/Count: text=\"2\"", Screen());
        Cmd("click BtnCloseInventory onClick");

        Cmd("move FPSController 34 1 -20");
        Assert.True(s.gc.btnLoot.activeSelf);
        // Leaving reach hides the button again, and the banana at x 34 is still in the scene
        // because it was never looted.
        Cmd("move FPSController 0 1 0");
        Assert.False(s.gc.btnLoot.activeSelf);
        Assert.NotNull(GameObject.Find("LootBanana"));
        // With the button forced on but no loot in reach, LootTheItem is expected only to hide the
        // button and to add no Banana.
        s.gc.btnLoot.SetActive(true);
        Cmd("click GameController LootTheItem");
        Assert.False(s.gc.btnLoot.activeSelf);
        Assert.Equal(0, Count(ItemType.Banana));

        // A water box is tagged Loot but holds no LootItem: the button hides, the box stays.
        Cmd("move FPSController -60 1 60");
        Assert.True(s.gc.btnLoot.activeSelf);
        Cmd("click BtnLoot onClick");
        Assert.False(s.gc.btnLoot.activeSelf);
        Assert.True(Get("WaterBox"));
        NoErrors();
    }

    [Fact]
    public void LootBoxTradesItemsWithTheBackpackAndKeepsWhatStays()
    {
        GameScene s = StartGame();
        // The first call picks up two Wood at x 30. The second opens the Chest at x 50 as a box
        // panel instead of looting it straight into the backpack, and pauses time with timeScale
        // 0.
        LootAt(30);
        LootAt(50);
        Assert.True(s.gc.boxpanel.activeSelf);
        Assert.False(s.gc.plaingpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        string screen = Screen();
        // The box lists the chest's stacks but not its Fists entry, while the BackpackBox side
        // mirrors the backpack, which here holds the two Wood.
        Assert.Contains("BoxItems/StoneInventoryItem(Clone)/Count: text=\"3\"", screen);
        Assert.Contains("BoxItems/BerriesInventoryItem(Clone)/Count: text=\"2\"", screen);
        Assert.DoesNotContain("BoxItems/Fists", screen);
        Assert.Contains("BackpackBox/WoodInventoryItem(Clone)/Count: text=\"2\"", screen);

        // A click moves the whole stack to the other side: all three Stone go to the backpack, and
        // both Wood go into the box, leaving a Wood count of zero.
        Cmd("click BoxItems/StoneInventoryItem(Clone) ItemClick");
        Assert.Equal(3, Count(ItemType.Stone));
        Assert.Contains("BackpackBox/StoneInventoryItem(Clone)/Count: text=\"3\"", Screen());
        Cmd("click BackpackBox/WoodInventoryItem(Clone) ItemClick");
        Assert.Equal(0, Count(ItemType.Wood));
        Assert.Contains("BoxItems/WoodInventoryItem(Clone)/Count: text=\"2\"", Screen());
        // Closing restores timeScale 1 and writes the box back into the chest's whatToLoot, which
        // now holds Berries 2 and Wood 2. The OrderBy on type makes the comparison independent of
        // list order.
        Cmd("click BtnCloseBox onClick");
        Assert.False(s.gc.boxpanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        LootItem chest = Get("Chest").GetComponent<LootItem>();
        Assert.Equal(new[] { (ItemType.Berries, 2), (ItemType.Wood, 2) }, chest.whatToLoot.Select(i => (i.type, i.count)).OrderBy(i => i.type));

        // Reopening the chest from elsewhere shows the traded state: the Wood is there and the
        // Stone taken earlier is not.
        Cmd("move FPSController 0 1 0");
        LootAt(50);
        screen = Screen();
        Assert.Contains("BoxItems/WoodInventoryItem(Clone)/Count: text=\"2\"", screen);
        Assert.DoesNotContain("BoxItems/Stone", screen);
        NoErrors();
    }

    [Fact]
    public void RandomBoxShowsWhatItRolledWithoutEmptyEntries()
    {
        GameScene s = StartGame();
        LootItem crate = Get("Crate").GetComponent<LootItem>();
        // Fists entries are left out, since the box view hides them. The remaining types are what
        // the crate rolled from the seed set in Restart.
        var rolled = crate.whatToLoot.Where(i => i.type != ItemType.Fists).Select(i => i.type).OrderBy(t => t).ToArray();
        Assert.NotEmpty(rolled);
        // Every rolled type must be a Poot or Eat item according to ItemsSetup.
        Assert.All(rolled, t => Assert.Contains(ItemsSetup.Instance.itemsDictionary[t].usingType, new[] { ItemUsingType.Poot, ItemUsingType.Eat }));
        LootAt(46);
        // Opening the crate at x 46 must show exactly the rolled types, so Box_pack holds no empty
        // or Fists stacks.
        Assert.Equal(rolled, Box_pack.Instance.itemsDictionary.Keys.OrderBy(t => t).ToArray());
        NoErrors();
    }

    [Fact]
    public void EatingChangesStatsAndEquippingSwitchesTheWeapon()
    {
        GameScene s = StartGame();
        // The later clicks on both items show that x 34 gives a Banana and x 38 gives a Knife.
        LootAt(34);
        LootAt(38);
        s.pd.fulnessCurrent = 50;
        Cmd("click BtnInventory onClick");
        // Eating the Banana at 50 fullness brings it to 65 and plays the eat sound. It also drops
        // the used-up stack from the Backpack view.
        Cmd("click Backpack/BananaInventoryItem(Clone) ItemClick");
        Assert.Equal(65, s.pd.fulnessCurrent, 0);
        Assert.True(s.gc.sndEat.isPlaying);
        Assert.Equal(0, Count(ItemType.Banana));
        Assert.DoesNotContain("Backpack/Banana", Screen());
        s.gc.sndEat.Stop();
        // The sound was stopped first so that isPlaying reflects only this call. Calling Eat with
        // no Banana left changes neither fullness nor the sound.
        Cmd("click GameController Eat Banana");
        Assert.Equal(65, s.pd.fulnessCurrent, 0);
        Assert.False(s.gc.sndEat.isPlaying);

        // Clicking a weapon equips it and replaces Fists in the equipped panel. It also closes the
        // inventory and resumes time.
        Cmd("click Backpack/KnifeInventoryItem(Clone) ItemClick");
        Assert.Equal(ItemType.Knife, s.wc.currentWeaponType);
        Assert.Equal(new[] { ItemType.Knife }, InventoryEquipped.Instance.itemsDictionary.Keys);
        Assert.False(s.gc.inventorypanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // A crafted club is equipped in hand and hits the rock.
        foreach (ItemType t in new[] { ItemType.Wood, ItemType.Stone, ItemType.Stone }) s.gc.LootTheItem(t);
        // One Wood and two Stone are looted directly so that the Stone Axe recipe on the main tab
        // can be crafted. Clicking the crafted item equips a weapon whose itemType is Club.
        Cmd("click BtnInventory onClick");
        Cmd("click TabMain onClick");
        Cmd("click Stone AxeRecipeItem(Clone) ItemClick");
        Cmd("click RecipeDetails/BtnCraft onClick");
        Cmd("click Backpack/Stone AxeInventoryItem(Clone) ItemClick");
        Assert.Equal(ItemType.Club, s.wc.weapons[s.wc.currentWeaponId].itemType);
        Assert.False(s.gc.inventorypanel.activeSelf);
        // From this spot a single press and release of fire hits the Rock, leaving its
        // TreeController health at 2.
        Cmd("move FPSController 34 1 28.5");
        Cmd("click BtnFire Press");
        Cmd("click BtnFire Release");
        Assert.Equal(2, GameObject.Find("Rock").GetComponent<TreeController>().treeHealth);
        NoErrors();
    }

    [Fact]
    public void DraggingItemsFillsTheHotAndEquippedPanelsAndSlots()
    {
        GameScene s = StartGame();
        LootAt(34);
        LootAt(38);
        Cmd("click BtnInventory onClick");
        // The drag logs PrepareToDrag to the console output that GameTest captures. Once dropped,
        // itemBeingDragged is cleared and the copy in the hot panel accepts raycasts again.
        Cmd("drag Backpack/BananaInventoryItem(Clone) HotPanel");
        Assert.Contains("PrepareToDrag : BananaInventoryItem(Clone)", output.ToString());
        Assert.Null(InventoryItem.itemBeingDragged);
        InventoryItem banana = InventoryHotPanel.Instance.itemsDictionary[ItemType.Banana];
        Assert.True(banana.canvasGroup.blocksRaycasts);
        // Dropping a backpack weapon on Equipped equips it, just as clicking it does.
        Cmd("drag Backpack/KnifeInventoryItem(Clone) Equipped");
        Assert.Equal(ItemType.Knife, s.wc.currentWeaponType);
        Assert.Equal(new[] { ItemType.Knife }, InventoryEquipped.Instance.itemsDictionary.Keys);
        Assert.Contains("HotPanel/BananaInventoryItem(Clone)/Count: text=\"1\"", Screen());

        // Clicking a hot-panel item uses it. The only Banana is eaten, so its hot-panel entry goes
        // away too.
        Cmd("click HotPanel/BananaInventoryItem(Clone) ItemClick");
        Assert.Empty(InventoryHotPanel.Instance.itemsDictionary);
        Assert.DoesNotContain("HotPanel/Banana", Screen());

        // SlotItem0 moves into the empty Slot2. SlotItem1 dropped on the now occupied Slot2 stays
        // in Slot1, and the two items are joined instead, as the logged line shows.
        Cmd("drag SlotItem0 Slot2");
        Assert.Equal("Slot2", Get("SlotItem0").transform.parent.name);
        Cmd("drag SlotItem1 Slot2");
        Assert.Equal("Slot1", Get("SlotItem1").transform.parent.name);
        Assert.Contains("Do join of SlotItem0 (GameObject) + SlotItem1 (GameObject)", output.ToString());
        NoErrors();
    }

    [Fact]
    public void HotPanelTakesOnlyUsableItemsUpToItsMaximum()
    {
        GameScene s = StartGame();
        foreach (ItemType t in new[] { ItemType.Wood, ItemType.Banana, ItemType.Berries, ItemType.Coconut, ItemType.Knife, ItemType.Campfire })
            s.gc.LootTheItem(t);
        Cmd("click BtnInventory onClick");
        foreach (string name in new[] { "Wood", "Banana", "Berries", "Coconut", "Knife", "Campfire" })
            Cmd("drag Backpack/" + name + "InventoryItem(Clone) HotPanel");
        // Of the six drags, only Banana, Berries, Coconut and Knife reach the hot panel, and the
        // key sequence is compared in that order. Wood and Campfire stay in the backpack.
        Assert.Equal(new[] { ItemType.Banana, ItemType.Berries, ItemType.Coconut, ItemType.Knife }, InventoryHotPanel.Instance.itemsDictionary.Keys);
        Assert.Contains("Backpack/WoodInventoryItem(Clone)", Screen());
        Assert.Contains("Backpack/CampfireInventoryItem(Clone)", Screen());

        // A weapon dragged from the hot panel is not equipped: the equipped panel takes the backpack's alone.
        Cmd("drag HotPanel/KnifeInventoryItem(Clone) Equipped");
        // Fists stay equipped after the hot-panel Knife is dropped on Equipped.
        Assert.Equal(ItemType.Fists, s.wc.currentWeaponType);
        Assert.Equal(new[] { ItemType.Fists }, InventoryEquipped.Instance.itemsDictionary.Keys);

        // A hot item put into a chest leaves the hot panel, which takes it again once looted.
        Cmd("click BtnCloseInventory onClick");
        // Putting the Banana into the chest removes it from the hot panel. After a new Banana is
        // looted and dragged again, its hot entry must test true.
        LootAt(50);
        Cmd("click BackpackBox/BananaInventoryItem(Clone) ItemClick");
        Cmd("click BtnCloseBox onClick");
        s.gc.LootTheItem(ItemType.Banana);
        Cmd("click BtnInventory onClick");
        Cmd("drag Backpack/BananaInventoryItem(Clone) HotPanel");
        Assert.True(InventoryHotPanel.Instance.itemsDictionary[ItemType.Banana]);
        NoErrors();
    }

    [Fact]
    public void CookingAtTheCampfireFriesOneMeat()
    {
        GameScene s = StartGame();
        // At x 56 the player is beside a campfire, so the cook button shows. With no Meat, cooking
        // gives no Fried Meat and no fry sound.
        Cmd("move FPSController 56 1 -20");
        Assert.True(s.gc.CookButton.activeSelf);
        Cmd("click BtnCook onClick");
        Assert.Equal(0, Count(ItemType.FriedMeat));
        Assert.False(s.gc.sndFry.isPlaying);

        // Looting at x 42 gives Meat, and that spot is out of the campfire's reach: the cook
        // button is hidden and clicking it fries nothing.
        LootAt(42);
        Assert.False(s.gc.CookButton.activeSelf);
        Cmd("click BtnCook onClick");
        Assert.Equal(0, Count(ItemType.FriedMeat));
        Cmd("move FPSController 56 1 -20");
        Cmd("click BtnInventory onClick");
        // Back at the fire, one Cook fries exactly one of the two Meat. It plays the fry sound,
        // closes the inventory and adds a journal line.
        Cmd("click GameController Cook");
        Assert.Equal(1, Count(ItemType.FriedMeat));
        Assert.Equal(1, Count(ItemType.Meat));
        Assert.True(s.gc.sndFry.isPlaying);
        Assert.False(s.gc.inventorypanel.activeSelf);
        Assert.Contains("You picked up a Fried Meat", Screen());

        // A campfire the player places with the Creator cooks too, only while the player is at it.
        s.gc.LootTheItem(ItemType.Campfire);
        // Clicking the Campfire item and then the Creator button places a fire near z 10. After
        // that the cook button shows at z 13 and hides at z 20, and a direct Cook call from z 20
        // fries nothing.
        s.gc.LootTheItem(ItemType.Meat);
        Cmd("move FPSController 0 1 10");
        Assert.False(s.gc.CookButton.activeSelf);
        Cmd("click BtnInventory onClick");
        Cmd("click Backpack/CampfireInventoryItem(Clone) ItemClick");
        Cmd("click BtnCreator onClick");
        Cmd("move FPSController 0 1 13");
        Assert.True(s.gc.CookButton.activeSelf);
        Cmd("click BtnCook onClick");
        Assert.Equal(2, Count(ItemType.FriedMeat));
        Cmd("move FPSController 0 1 20");
        Assert.False(s.gc.CookButton.activeSelf);
        Cmd("click GameController Cook");
        Assert.Equal(2, Count(ItemType.FriedMeat));
        NoErrors();
    }
}
