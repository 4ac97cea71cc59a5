/*
 * Loot-box inventory panel reached through a lazily found singleton. OnDrop and AddItem do
 * nothing, so nothing can be put into it. Items leave through the RemoveItem overloads.
 * UpdateItemCount fills the panel from ItemsSetup: it builds entries from itemPrefab and registers
 * them through the base class's AddItemButton, and it marks every entry it touches with usingType
 * Loot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Box_pack : InventoryPanel
{
    private static Box_pack _instance;

    public GameObject itemPrefab;

    public static Box_pack Instance
    {
        get
        {
            // Searches the scene on first use; if no Box_pack exists, it returns null.
            if (_instance == null)
                _instance = FindObjectOfType<Box_pack>();
            return _instance;
        }
    }

    public LootItem loot;

    public override void OnDrop(PointerEventData eventData)
    {
        
    }
    public override void AddItem(InventoryItem incomingItem)
    {
    }
    public override void RemoveItem(InventoryItem item)
    {
        // Only items owned by this panel are removed; the call goes to the type overload.
        if (item.parentInventory == this) RemoveItem(item.type);
    }

    public override void RemoveItem(ItemType type)
    {

        if (itemsDictionary.ContainsKey(type))
        {
            InventoryItem item = itemsDictionary[type];
            // A stack loses one unit; the last unit removes the entry and destroys its object.
            if (item.count > 1)
            {
                item.count -= 1;
                return;
            }
            else
            {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
                return;
            }
        }
    }
    /// <summary>
    /// Removes the whole stack whatever its count; the bool only selects this overload.
    /// </summary>
    public void RemoveItem(ItemType type, bool a)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            InventoryItem item = itemsDictionary[type];

            itemsDictionary.Remove(type);
            Destroy(item.gameObject);
            return;
        }
    }
    
    void Start()
    {
    }

    /// <summary>
    /// Builds an item with its type and sprite only. It is not counted, registered or added to the
    /// dictionary here.
    /// </summary>
    public InventoryItem InstantiateItem(ItemType type)
    {

        InventoryItem item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        item.type = type;
        ItemStats st = ItemsSetup.Instance.itemsDictionary[type];

        Image image = item.GetComponentInChildren<Image>();
        image.sprite = st.inventoryItemSprite;

        return item;
    }

    public void UpdateItemCount(ItemType[] type, int[] count)
    {
        // type and count are parallel arrays read by the same index; count must be at least as
        // long as type.
        for (int i = 0; i < type.Length; i++)
        {
            // Fists never get an entry.
            if (type[i] != ItemType.Fists)
            {
                InventoryItem item;
                if (itemsDictionary.ContainsKey(type[i]))
                {
                    item = itemsDictionary[type[i]];
                    if (count[i] <= 0)
                    {
                        itemsDictionary.Remove(type[i]);
                        Destroy(item.gameObject);
                    }
                    // Existing entries take the given count as an absolute value. Example: types
                    // [FriedMeat, Fists] with counts [3, 1] set FriedMeat to 3 and skip Fists.
                    item.count = count[i];
                }
                else
                {
                    item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
                    item.type = type[i];
                    ItemStats st = ItemsSetup.Instance.itemsDictionary[type[i]];
                    item.count = count[i];
                    item.showCount = st.showCount;
                    item.gameObject.name = st.itemName + item.gameObject.name;

                    // The sprite goes on the first Image below the item's own object; First throws
                    // if the prefab has none.
                    Image itemImage = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
                    itemImage.sprite = st.inventoryItemSprite;

                    item.itemStats = st;

                    AddItemButton(item);
                }

                item.usingType = ItemUsingType.Loot;
            }
        }
    }
    /// <summary>
    /// Unlike the array overload, this adds count to an existing stack: 2 plus a call with 3 gives
    /// 5. A count of 0 or less removes the entry.
    /// </summary>
    public void UpdateItemCount(ItemType type, int count)
    {
        InventoryItem item;
        if (itemsDictionary.ContainsKey(type))
        {
            item = itemsDictionary[type];
            if (count <= 0)
            {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
            }
            item.count += count;
        }
        else
        {
            item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
            item.type = type;
            ItemStats st = ItemsSetup.Instance.itemsDictionary[type];
            item.count = count;
            item.showCount = st.showCount;
            item.gameObject.name = st.itemName + item.gameObject.name;

            Image itemImage = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
            itemImage.sprite = st.inventoryItemSprite;

            item.itemStats = st;

            AddItemButton(item);
        }

        item.usingType = ItemUsingType.Loot;
    }
}
