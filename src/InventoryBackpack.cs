/*
 * Keeps the backpack panel in step with the player's gathered counters. UpdateItemsCount scans
 * GameController's counterGathered list and collects two groups: types whose button count differs
 * from the counter, and gathered types that have no button yet. It hands each of these to
 * UpdateItemCount, which creates, recounts or destroys the button. New buttons are cloned from
 * itemPrefab, filled from ItemsSetup stats and registered through the inherited AddItemButton.
 * RemoveItem takes one unit from a stack, while RemoveItemFull drops the whole entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryBackpack : InventoryPanel {

	static InventoryBackpack _instance;

	public static InventoryBackpack Instance {
		get {
			// The panel is found on first access and cached. If no InventoryBackpack exists in the
			// scene, this stays null and the search runs again on every access.
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryBackpack> ();
			}
			return _instance;
		}
	}

	//Main method for Drop events and operations on the panel
	public override void OnDrop (PointerEventData eventData) {

	}

	//Main method for AddItem events and operations on the panel
	public override void AddItem (InventoryItem incomingItem) {

	}

	public override void RemoveItem (InventoryItem item) {
		// Only items whose resolved parent panel is this backpack are removed, so passing another
		// panel's item does nothing.
		if (item.parentInventory == this) {
			RemoveItem (item.type);
		}
	}

	public override void RemoveItem (ItemType type) {
		if (itemsDictionary.ContainsKey (type)) {
			InventoryItem item = itemsDictionary [type];
			// A stack shrinks by one unit, and only its last unit removes the entry and destroys
			// the button: count 3 becomes 2, while count 1 is removed.
			if (item.count > 1) {
				item.count--;
			} else {
				itemsDictionary.Remove (type);
				Destroy (item.gameObject);
			}
		}
	}

	/// <summary>
	/// Unlike RemoveItem, this removes the entry and destroys the button at once, whatever the
	/// count; unknown types are ignored.
	/// </summary>
	public void RemoveItemFull (ItemType type) {
		if (itemsDictionary.ContainsKey (type)) {
			InventoryItem item = itemsDictionary [type];
			itemsDictionary.Remove (type);
			Destroy (item.gameObject);
		}
	}

	public GameObject itemPrefab;

	/// <summary>
	/// Clones itemPrefab and sets its type and sprite from ItemsSetup, but does not parent or
	/// register the clone. ItemsSetup must hold the type, or the dictionary indexer throws.
	/// </summary>
	public InventoryItem InstantiateItem (ItemType type) {
		InventoryItem clone = Instantiate (itemPrefab).GetComponent<InventoryItem> ();
		clone.type = type;
		ItemStats itemStats = ItemsSetup.Instance.itemsDictionary [type];
		UnityEngine.UI.Image itemImage = clone.GetComponentInChildren<UnityEngine.UI.Image> ();
		itemImage.sprite = itemStats.inventoryItemSprite;
		return clone;
	}

	public void UpdateItemCount (ItemType type, int count) {

		InventoryItem item;
		// When a button already exists, a count of zero or less removes the entry and destroys the
		// button.
		if (itemsDictionary.ContainsKey (type)) {
			item = itemsDictionary [type];

			if (count <= 0) {
				itemsDictionary.Remove (type);
				Destroy (item.gameObject);
			}

			item.count = count;
		} else {
			
			// When no button exists yet, one is built from the prefab and given its count, count
			// visibility, using type, name prefix and sprite from the stats before it is
			// registered.
			item = Instantiate (itemPrefab).GetComponent<InventoryItem> ();
			item.type = type;
			ItemStats itemStats = ItemsSetup.Instance.itemsDictionary [type];
			item.count = count;
			item.showCount = itemStats.showCount;
			item.usingType = itemStats.usingType;
			item.gameObject.name = itemStats.itemName + item.gameObject.name;
			// Takes the first Image that is not on the item's own object, so the sprite goes to a
			// child icon rather than to a root Image.
			UnityEngine.UI.Image itemImage = item.GetComponentsInChildren<UnityEngine.UI.Image> ().First (img => img.gameObject != item.gameObject);
			itemImage.sprite = itemStats.inventoryItemSprite;
			item.itemStats = itemStats;

			AddItemButton (item);
		}
	}

	public void UpdateItemsCount () {

		// Index q of counterGathered is read as the ItemType with that numeric value, so the list
		// must follow the enum's order.
		var count = GameController.Instance.playerData.counterGathered.Count;

		List<ItemType> gathered = new List<ItemType> ();

		for (int q = 0; q < count; q++) {
			if (GameController.Instance.playerData.counterGathered [q] > 0) {
				gathered.Add ((ItemType)q);
			}
		}

		List<ItemType> existing = itemsDictionary.Values.Select (ii => ii.type).ToList ();

		// Gathered types that have no button yet: gathered {A, B} against existing {A} gives {B}.
		List<ItemType> inexist = gathered.Except (existing).ToList();

		// Existing buttons whose count differs from the counter, including those whose counter is
		// now zero, which UpdateItemCount then removes.
		var needupdate = itemsDictionary.Values.Where (ii => GameController.Instance.playerData.counterGathered [(int)ii.type] != ii.count).Select (ii => ii.type).ToList();
		needupdate.AddRange (inexist);

		foreach (var it in needupdate) {
			var c = GameController.Instance.playerData.counterGathered [(int)it];
			UpdateItemCount (it, c);
		}
	}

}
