// The crafting parts of the game scene: craft areas, the recipe tabs, the recipe details' saved recipe, the recipe
// data loader, and the shop with its resources and weapon magazines.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public partial class GameScene
{
    partial void AddCraftingScene()
    {
        // Craft areas: trigger zones in the world that pick their recipe list and open the inventory.
        foreach (var (name, list, x) in new[] { ("Workbench", RecipeList.Weapons, 40f), ("ChemistryTable", RecipeList.Chemistry, 50f), ("Sawmill", RecipeList.Buildings, 60f) })
        {
            GameObject area = Obj(name, new Vector3(x, 1, -40), world);
            Box(area, new Vector3(4, 4, 4), true);
            area.AddComponent<CraftArea>().recList = list;
        }

        // The recipe window's tabs: one a recipe list, each calls changeReclist and marks itself.
        RecipesWindow recipes = inventory.Find("RecipesWindow").GetComponent<RecipesWindow>();
        CraftButtonSwicth tabs = Panel("Tabs", recipes.transform).AddComponent<CraftButtonSwicth>();
        tabs.ActiveImage = Blank("tabActive");
        tabs.InActiveImage = Blank("tabInactive");
        RecipeList[] lists = items.recipes.Select(r => r.recList).Distinct().ToArray();
        tabs.buttons_Image = lists.Select((list, i) =>
        {
            Button b = Btn("Tab" + list, tabs.transform, () => { recipes.changeReclist(list.ToString()); tabs.OnClick(i); });
            Label("Text", b.transform, list.ToString());
            b.GetComponent<Image>().sprite = tabs.InActiveImage;
            return b.GetComponent<Image>();
        }).ToArray();

        // The recipe details hold the first recipe as the scene was saved, so their rows are counted while the inventory is open at the start.
        inventory.Find("RecipeDetails").GetComponent<RecipeDetails>().recipe = items.recipes[0];

        // The recipe data loader: reads Resources/Data/CraftData over its first frames.
        Obj("DataLoader").AddComponent<DataLoader>();

        // The shop: resources for coins (scores) and weapon magazines for money.
        Transform shopPanel = Panel("ShopPanel", canvas, false).transform;
        Shop shop = shopPanel.gameObject.AddComponent<Shop>();
        foreach (var (type, count, cost) in new[] { (ItemType.Wood, 5, 10), (ItemType.Stone, 5, 10), (ItemType.Iron, 2, 25) })
        {
            Transform entry = Panel("Buy" + type, shopPanel).transform;
            BuyRes buy = entry.gameObject.AddComponent<BuyRes>();
            buy.gc = gc; buy.itemt = type; buy.count = count; buy.cost = cost;
            buy.sp = items.others.First(s => s.type == type).inventoryItemSprite;
            buy.imgRes = Img("Icon", entry);
            buy.txtRes = Label("Name", entry);
            buy.txtCount = Label("Count", entry);
            buy.txtCost = Label("Cost", entry);
            Btn("BtnBuy", entry, buy.BuyR);
        }
        int n = 7;
        shop.weaponName = wc.weapons.Take(n).Select(w => w.weaponName).ToArray();
        shop.price = new[] { 50, 60, 80, 100, 150, 70, 40 };
        shop.mags = new int[n];
        shop.btnImg = new Image[n]; shop.btnTxt = new Text[n]; shop.btnTxt2 = new Text[n];
        for (int i = 0; i < n; i++)
        {
            int id = i;
            Button b = Btn("BtnWeapon" + (i + 1), shopPanel, () => shop.Buy(id));
            shop.btnImg[i] = b.GetComponent<Image>();
            shop.btnTxt[i] = Label("Name", b.transform);
            shop.btnTxt2[i] = Label("Mags", b.transform);
        }
        Btn("BtnShop", playing, () => { shopPanel.gameObject.SetActive(true); shop.Open(); });
        Btn("BtnCloseShop", shopPanel, () => { shop.SaveShopPrefs(); shopPanel.gameObject.SetActive(false); });
    }
}
