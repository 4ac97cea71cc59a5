// Crafting and the shops: craft areas, the recipe window, crafting, the recipe data, the resource and weapon shops.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CraftingTests : GameTest
{
    /// <summary>
    /// Count of an item type in the backpack singleton, or 0 when the type has no entry.
    /// </summary>
    static int Have(ItemType t) { return InventoryBackpack.Instance.itemsDictionary.TryGetValue(t, out InventoryItem i) ? i.count : 0; }
    /// <summary>
    /// Calls LootTheItem directly n times, so Loot(s, ItemType.Wood, 2) adds two wood with no UI
    /// commands.
    /// </summary>
    static void Loot(GameScene s, ItemType t, int n) { for (int i = 0; i < n; i++) s.gc.LootTheItem(t); }
    /// <summary>
    /// Texts of every RecipeItem under RecipesGrid in hierarchy order, so asserts also check the
    /// order of the recipes.
    /// </summary>
    static string[] Listed() { return Get("RecipesGrid").GetComponentsInChildren<RecipeItem>().Select(r => r.text.text).ToArray(); }
    /// <summary>
    /// Colour of ingredient row i's Image under the named details panel. The asserts expect green
    /// when the backpack has enough of that ingredient and red when it does not.
    /// </summary>
    static Color Row(string details, int i) { return Get(details + "/Ingredient" + i).GetComponent<Image>().color; }

    /// <summary>Opens the inventory and presses a recipe tab.</summary>
    void OpenTab(string list)
    {
        Cmd("click BtnInventory onClick");
        Cmd("click Tab" + list + " onClick");
    }

    [Fact]
    public void CraftAreaPicksItsRecipeListPausesAndOpensTheInventory()
    {
        GameScene s = StartGame();
        // Entering the craft area at (40, 1, -40) selects the Weapons list and sets timeScale to
        // 0. It also swaps the playing panel for the inventory.
        Cmd("move FPSController 40 1 -40");
        Assert.Equal(RecipeList.Weapons, s.pd.recList);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.playing.gameObject.activeSelf);
        Assert.True(s.inventory.gameObject.activeSelf);
        Assert.Contains("InventoryPanel/BtnCloseInventory", Screen());

        Cmd("click BtnCloseInventory onClick");
        // Leaving for the origin resets the list to Main. The area at (50, 1, -40) selects
        // Chemistry.
        Cmd("move FPSController 0 1 0");
        Assert.Equal(RecipeList.Main, s.pd.recList);
        Cmd("move FPSController 50 1 -40");
        Assert.Equal(RecipeList.Chemistry, s.pd.recList);
        NoErrors();
    }

    [Fact]
    public void RecipeWindowListsTheTabsRecipesAndMarksWhatTheBackpackCanMake()
    {
        GameScene s = StartGame();
        // Two wood and two fiber make the Fishing Pole craftable but not the Knife. Looting one
        // iron while the window is open flips the Knife's sprite to active.
        Loot(s, ItemType.Wood, 2);
        Loot(s, ItemType.Fiber, 2);
        OpenTab("Weapons");
        Assert.Equal(new[] { "Knife", "Axe", "Bow", "Arrow", "Fishing Pole" }, Listed());
        string screen = Screen();
        // Opening a tab shows its first recipe, the Knife, in the details.
        Assert.Contains("RecipeDetails/Name: text=\"Knife\"", screen);
        Assert.Contains("Fishing PoleRecipeItem(Clone): image=recipeActive", screen);
        Assert.Contains("KnifeRecipeItem(Clone): image=recipeInactive", screen);
        Assert.Contains("Tabs/TabWeapons: image=tabActive", screen);
        Assert.Contains("Tabs/TabMain: image=tabInactive", screen);

        s.gc.LootTheItem(ItemType.Iron);
        Assert.Equal("recipeActive", Get("KnifeRecipeItem(Clone)").GetComponent<Image>().sprite.name);

        Cmd("click TabChemistry onClick");
        Assert.Equal(new[] { "Gun Powder", "Postol Bullet", "Dynamite" }, Listed());
        Assert.Contains("Tabs/TabChemistry: image=tabActive", Screen());
        Assert.Contains("Tabs/TabWeapons: image=tabInactive", Screen());

        // Opening again lists the player's list: Main, or the craft area's.
        Cmd("click BtnCloseInventory onClick");
        Cmd("click BtnInventory onClick");
        // The Main list holds Campfire, Stone Axe and Rope, and its first recipe is shown in the
        // details.
        Assert.Equal(new[] { "Campfire", "Stone Axe", "Rope" }, Listed());
        Assert.Contains("RecipeDetails/Name: text=\"Campfire\"", Screen());
        Cmd("click BtnCloseInventory onClick");
        Cmd("move FPSController 40 1 -40");
        Assert.Equal(new[] { "Knife", "Axe", "Bow", "Arrow", "Fishing Pole" }, Listed());
        NoErrors();
    }

    [Fact]
    public void CraftShowsTheRecipeAndTurnsItsIngredientsIntoTheResult()
    {
        GameScene s = StartGame();
        // One iron against the Axe's need of 2 iron and 2 wood. Each row reads "have/need", the
        // iron row is red, and the third row is hidden because the Axe has two ingredients.
        s.gc.LootTheItem(ItemType.Iron);
        OpenTab("Weapons");
        Cmd("click AxeRecipeItem(Clone) ItemClick");
        string screen = Screen();
        Assert.Contains("RecipeDetails/Icon: image=Axe", screen);
        Assert.Contains("RecipeDetails/Name: text=\"Axe\"", screen);
        Assert.Contains("RecipeDetails/Ingredient0/Text: text=\"Iron 1/2\"", screen);
        Assert.Contains("RecipeDetails/Ingredient1/Text: text=\"Wood 0/2\"", screen);
        Assert.Equal(Color.red, Row("RecipeDetails", 0));
        Assert.False(Get("RecipeDetails/Ingredient2").activeSelf);

        // Crafting with ingredients missing changes nothing.
        Cmd("click RecipeDetails Craft");
        Assert.Equal(1, Have(ItemType.Iron));
        Assert.Equal(0, Have(ItemType.Axe));

        Cmd("click KnifeRecipeItem(Clone) ItemClick");
        // The Knife needs 1 iron and 1 wood. After the wood is looted both rows turn green, and
        // BtnCraft turns them into one Knife. The iron row then reads "Iron 0/1".
        s.gc.LootTheItem(ItemType.Wood);
        Assert.Contains("RecipeDetails/Ingredient1/Text: text=\"Wood 1/1\"", Screen());
        Assert.Equal(Color.green, Row("RecipeDetails", 0));
        Assert.Equal(Color.green, Row("RecipeDetails", 1));
        Cmd("click RecipeDetails/BtnCraft onClick");
        Assert.Equal(1, Have(ItemType.Knife));
        Assert.Equal(0, Have(ItemType.Iron));
        Assert.Equal(0, Have(ItemType.Wood));
        Assert.Contains("RecipeDetails/Ingredient0/Text: text=\"Iron 0/1\"", Screen());
        NoErrors();
    }

    [Fact]
    public void BuildingDetailsCraftOnlyWhenEveryRowIsEnoughAndConsumeTheIngredients()
    {
        GameScene s = StartGame();
        Loot(s, ItemType.Iron, 4);
        // The backpack holds 4 iron. At (60, -25, 4.2) the station is entered and building mode
        // opened.
        Cmd("move FPSController 60 -25 4.2");
        Cmd("click BtnEnterStation onClick");
        Cmd("click BtnBuildingMode onClick");
        Cmd("click RecipeU_SmallRoom onClick");
        Button craft = Get("BtnCraftModule").GetComponent<Button>();
        // U_SmallRoom's 4 iron row is green but its second row is red. The craft button is
        // therefore off, and a direct Craft call keeps the 4 iron.
        Assert.Contains("RecipeDetailsBuildings/Ingredient0/Text: text=\"Iron 4/4\"", Screen());
        Assert.Equal(Color.green, Row("RecipeDetailsBuildings", 0));
        Assert.Equal(Color.red, Row("RecipeDetailsBuildings", 1));
        Assert.False(craft.interactable);
        Cmd("click RecipeDetailsBuildings Craft");
        Assert.Equal(4, Have(ItemType.Iron));

        // U_Corridor_I needs only 2 iron, so two crafts use all 4. The module does not appear in
        // the backpack count.
        Cmd("click RecipeU_Corridor_I onClick");
        Assert.True(craft.interactable);
        Assert.False(Get("RecipeDetailsBuildings/Ingredient1").activeSelf);
        Cmd("click BtnCraftModule onClick");
        Cmd("click BtnCraftModule onClick");
        Assert.Equal(0, Have(ItemType.Iron));
        Assert.Equal(0, Have(ItemType.U_Corridor_I));
        Assert.Contains("RecipeDetailsBuildings/Ingredient0/Text: text=\"Iron 0/2\"", Screen());
        Assert.Equal(Color.red, Row("RecipeDetailsBuildings", 0));
        Assert.False(craft.interactable);
        NoErrors();
    }

    [Fact]
    public void DataLoaderReadsTheShippedRecipesOverItsFrames()
    {
        GameScene s = StartGame();
        DataLoader loader = Get("DataLoader").GetComponent<DataLoader>();
        Cmd("wait 1.2");
        // After 1.2 s the loader's recipes have the same ingredient counts as the scene's recipe
        // data.
        Assert.Equal(s.items.recipes.Select(r => r.ingredients.Length), loader.recipes.Select(r => r.ingredients.Length));
        Cmd("wait 3.5");
        NoErrors();
        // The loop runs over the loader's length. For each index, the result and every (type,
        // count) pair must match in order.
        for (int i = 0; i < loader.recipes.Length; i++)
        {
            CraftingRecipe want = s.items.recipes[i], got = loader.recipes[i];
            Assert.Equal(want.result, got.result);
            Assert.Equal(want.ingredients.Select(g => (g.type, g.count)), got.ingredients.Select(g => (g.type, g.count)));
        }
    }

    [Fact]
    public void ResourceShopShowsItsItemAndTradesCoinsForItems()
    {
        GameScene s = StartGame();
        Cmd("click BtnShop onClick");
        string screen = Screen();
        // Iron costs 25 scores for 2 items.
        Assert.Contains("ShopPanel/BuyIron/Icon: image=Iron", screen);
        Assert.Contains("ShopPanel/BuyIron/Name: text=\"Iron\"", screen);
        Assert.Contains("ShopPanel/BuyIron/Cost: text=\"25\"", screen);
        Assert.Contains("ShopPanel/BuyIron/Count: text=\"x2\"", screen);

        // 24 scores are one short, so the buy is refused. With 30 it succeeds: 30 - 25 = 5, 2 iron
        // arrive and the HUD shows 5.
        s.gc.scores = 24;
        Cmd("click ShopPanel/BuyIron/BtnBuy onClick");
        Assert.Equal(24, s.gc.scores);
        Assert.Equal(0, Have(ItemType.Iron));
        s.gc.scores = 30;
        Cmd("click ShopPanel/BuyIron/BtnBuy onClick");
        Assert.Equal(5, s.gc.scores);
        Assert.Equal(2, Have(ItemType.Iron));
        Assert.Contains("PlayingPanel/Scores: text=\"5\"", Screen());
        NoErrors();
    }

    [Fact]
    public void WeaponShopSellsMagazinesForMoneyAndColoursWhatItCannotCover()
    {
        GameScene s = StartGame();
        Weapon pistol = s.wc.weapons[3], rifle = s.wc.weapons[4];
        // The pistol is given 2 magazines before the shop opens. Buttons are numbered from 1, so
        // BtnWeapon4 shows weapons[3] and BtnWeapon7 the fishing pole at index 6.
        pistol.bulletsMag = 2;
        Cmd("click BtnShop onClick");
        Shop shop = Get("ShopPanel").GetComponent<Shop>();
        string screen = Screen();
        Assert.Contains("BtnWeapon4/Name: text=\"Pistol\"", screen);
        Assert.Contains("BtnWeapon4/Mags: text=\"2\"", screen);
        Assert.Contains("BtnWeapon7/Name: text=\"FishingPole\"", screen);
        Assert.Equal(300, shop.money);
        // The shop starts with 300 money, and btnTxt[4] is white while that covers the price.
        Assert.Equal(Color.white, shop.btnTxt[4].color);

        // Two clicks on BtnWeapon5 leave money at 0 and the rifle with 2 magazines and a full 30
        // rounds.
        Cmd("click ShopPanel/BtnWeapon5 onClick");
        Cmd("click ShopPanel/BtnWeapon5 onClick");
        Assert.Equal(0, s.pc.money);
        Assert.Equal(2, rifle.bulletsMag);
        Assert.Equal(30, rifle.bulletsInMag);
        Assert.True(rifle.canFire);
        Assert.Contains("BtnWeapon5/Mags: text=\"2\"", Screen());
        // Once the money cannot cover a purchase, btnTxt[4] turns reddish.
        Assert.Equal(new Color(0.75f, 0.25f, 0.25f, 1), shop.btnTxt[4].color);

        // With no money, the pistol buy leaves it unchanged.
        Cmd("click ShopPanel/BtnWeapon4 onClick");
        Assert.Equal(2, pistol.bulletsMag);
        Assert.Equal(0, pistol.bulletsInMag);
        NoErrors();
    }

    [Fact]
    public void ShopKeepsTheMagazinesInPrefsAndRefillsEmptyWeapons()
    {
        GameScene s = StartGame();
        Weapon pistol = s.wc.weapons[3];
        Cmd("click BtnShop onClick");
        // One pistol magazine is bought and the pistol then emptied. Closing the shop stores w4 =
        // 1 and w5 = 0 in PlayerPrefs and refills the pistol from that magazine: 12 rounds, 0
        // spare.
        Cmd("click ShopPanel/BtnWeapon4 onClick");
        pistol.bulletsInMag = 0;
        Cmd("click BtnCloseShop onClick");
        Assert.Equal(1, PlayerPrefs.GetInt("w4"));
        Assert.Equal(0, PlayerPrefs.GetInt("w5"));
        Assert.Equal(12, pistol.bulletsInMag);
        Assert.Equal(0, pistol.bulletsMag);
        Cmd("wait 0.3");
        Assert.Contains("PlayingPanel/wtxt4: text=\"12/0\"", Screen());

        Restart();
        StartGame();
        // After a restart, GetShopPrefs reads the stored counts back. mags entries 3 and 4 are 1
        // and 0, so key wN matches mags index N - 1.
        Cmd("click ShopPanel GetShopPrefs");
        Assert.Equal(new[] { 1, 0 }, Get("ShopPanel").GetComponent<Shop>().mags.Skip(3).Take(2));
    }
}
