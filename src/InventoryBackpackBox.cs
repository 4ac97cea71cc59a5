/*
 * Keeps a panel of item stacks keyed by item type in the inherited itemsDictionary, and keeps it
 * in step with InventoryBackpack and with the gathered counters in GameController's player data.
 * The two-argument UpdateItemCount adds to an existing stack and sends the new total to the
 * backpack. The three-argument overload sets the count without writing back, which lets
 * GatherAllitem copy counts from the backpack. UpdateItemsCount reconciles the panel with
 * counterGathered, creating missing stacks, and pushes each corrected count to the backpack. A
 * stack's dictionary entry and its GameObject are removed together.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryBackpackBox : InventoryPanel
{


    private static InventoryBackpackBox _instance;
    /// <summary>
    /// Looks the panel up in the scene on first use and caches it; if none exists it returns null
    /// and searches again on the next access.
    /// </summary>
    public static InventoryBackpackBox Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryBackpackBox>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Must carry an InventoryItem and, for UpdateItemCount, an Image on some object other than its
    /// root, since First throws when there is none.
    /// </summary>
    public GameObject itemPrefab;

    public override void OnDrop(PointerEventData eventData)
    {
    }
  

    public override void AddItem(InventoryItem incomingItem)
    {
     
    }

    public override void RemoveItem(InventoryItem item)
    {
        // Only stacks owned by this panel are touched; the removal itself goes through the
        // type-based overload.
        if (item.parentInventory == this)
        {
           RemoveItem(item.type);
        }
    }

    public override void RemoveItem(ItemType type)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            var item = itemsDictionary[type];
            // Takes one unit off the stack: a count of 3 becomes 2, while a count of 1 removes the
            // entry and destroys its object.
            if (item.count > 1)
            {
                item.count -= 1;              
            }
            else
            {
                itemsDictionary.Remove(type);
                Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Drops the whole stack whatever its count; the bool is not read and only selects this
    /// overload.
    /// </summary>
    public void RemoveItem(ItemType type, bool a)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            var item = itemsDictionary[type];
            itemsDictionary.Remove(type);
            Destroy(item.gameObject);
        }
    }


    public InventoryItem InstantiateItem(ItemType type)
    {
        var item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
        item.type = type;
        var itemStats = ItemsSetup.Instance.itemsDictionary[type];
        // GetComponentInChildren also searches the item's own object, whereas UpdateItemCount
        // skips the root Image; the new item is neither counted nor added to the dictionary.
        var image = item.GetComponentInChildren<Image>();
        image.sprite = itemStats.inventoryItemSprite;
        return item;
    }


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
            // For an existing stack the argument is a delta: 3 held plus count 2 gives 5, and that
            // total is what reaches the backpack below.
            item.count += count;            
        }
        else
        {
            item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
            item.type = type;
            var itemStats = ItemsSetup.Instance.itemsDictionary[type];
            item.count = count;
            item.showCount = itemStats.showCount;
            item.gameObject.name = itemStats.itemName + item.gameObject.name;
            var image = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
            image.sprite = itemStats.inventoryItemSprite;
            item.itemStats = itemStats;          
            AddItemButton(item);
        }

        InventoryBackpack.Instance.UpdateItemCount(type, item.count);
        item.usingType = ItemUsingType.Poot;
    }

    //Нужен что бы предыдущая функция не вызывалась в GatherAll
    public void UpdateItemCount( ItemType type, int count, bool a)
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
            item.count = count;
        }
        else
        {
            item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
            item.type = type;
            var itemStats = ItemsSetup.Instance.itemsDictionary[type];
            item.count = count;
            item.showCount = itemStats.showCount;
            item.gameObject.name = itemStats.itemName + item.gameObject.name;
            var image = item.GetComponentsInChildren<Image>().First(img => img.gameObject != item.gameObject);
            image.sprite = itemStats.inventoryItemSprite;
            item.itemStats = itemStats;
            AddItemButton(item);
        }
        item.usingType = ItemUsingType.Poot;
    }

    public void GatherAllitem()
    {
        foreach (ItemType a in System.Enum.GetValues(typeof(ItemType))) {
                if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(a)){
                    UpdateItemCount(a,InventoryBackpack.Instance.itemsDictionary[a].count,true);}
        }
    }

    public void UpdateItemsCount()
    {
        var size = GameController.Instance.playerData.counterGathered.Count;

        var itemTypes = new List<ItemType>();
        for (var i = 0; i < size; i++)
        {
            if (GameController.Instance.playerData.counterGathered[i] > 0)
            {
                itemTypes.Add((ItemType) i);
            }
        }

        var existing = itemsDictionary.Values.Select(ii => ii.type).ToList();

        var missing = itemTypes.Except(existing).ToList();

        // Stacks whose shown count differs from the counter, plus gathered types with no stack;
        // the two sets cannot overlap because missing excludes existing types.
        var needUpdate = itemsDictionary.Values.Where(ii => GameController.Instance.playerData.counterGathered[(int) ii.type] != ii.count)
            .Select(ii => ii.type).ToList();

        needUpdate.AddRange(missing);

        foreach (var type in needUpdate)
        {
            var count = GameController.Instance.playerData.counterGathered[(int) type];
            UpdateItemCount(type, count, true);
            InventoryBackpack.Instance.UpdateItemCount(type, count);
        }
    }
}
