// The game scene's inventory part: loot lying about, loot boxes, a campfire spot and the inventory's drag slots.
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public partial class GameScene
{
    partial void AddInventoryScene()
    {
        // Along z = -20, four apart: things to pick up, a box with random contents, one with its own, a campfire.
        Loot("LootWood", new Vector3(30, 0.5f, -20), (ItemType.Wood, 2));
        Loot("LootBanana", new Vector3(34, 0.5f, -20), (ItemType.Banana, 1));
        Loot("LootKnife", new Vector3(38, 0.5f, -20), (ItemType.Knife, 1));
        Loot("LootMeat", new Vector3(42, 0.5f, -20), (ItemType.Meat, 2));
        Loot("Crate", new Vector3(46, 0.5f, -20)).doDestroyObject = false;
        LootItem chest = Loot("Chest", new Vector3(50, 0.5f, -20), (ItemType.Stone, 3), (ItemType.Berries, 2), (ItemType.Fists, 1));
        chest.doDestroyObject = false;
        chest.own = true;
        GameObject fire = Obj("CampfireSpot", new Vector3(56, 0.5f, -20), world);
        Box(fire, new Vector3(3, 1, 3), true);
        fire.AddComponent<CookingSpot>();
        // The Campfire building the Creator places cooks too.
        Engine.Prefab(() => Box(prefabs[ItemType.Campfire], new Vector3(4, 2, 4), true).gameObject.AddComponent<CookingSpot>());

        // Drag slots: an item with InventoryDragHandler moves between them.
        Transform slots = Panel("Slots", inventory).transform;
        for (int i = 0; i < 3; i++)
        {
            Transform slot = Panel("Slot" + i, slots).AddComponent<InventorySlot>().transform;
            if (i == 2) continue;
            GameObject item = Panel("SlotItem" + i, slot);
            item.AddComponent<Image>().sprite = Blank("slotItem" + i);
            item.AddComponent<CanvasGroup>();
            item.AddComponent<InventoryDragHandler>();
        }
    }

    /// <summary>An object lying in the world that the player loots when next to it.</summary>
    LootItem Loot(string name, Vector3 position, params (ItemType type, int count)[] contents)
    {
        GameObject g = Obj(name, position, world);
        g.tag = "Loot";
        Box(g, Vector3.one, true);
        LootItem loot = g.AddComponent<LootItem>();
        loot.whatToLoot = new CraftingIngredient[contents.Length];
        for (int i = 0; i < contents.Length; i++)
            loot.whatToLoot[i] = new CraftingIngredient { type = contents[i].type, count = contents[i].count };
        return loot;
    }
}
