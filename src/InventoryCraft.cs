/*
 * Crafting panel that accepts items dropped from other panels. The first drop of a type re-parents
 * the dragged item under this panel and registers it. Each later drop of that type raises the
 * count by one, capped at the backpack's count for the type, and destroys the dropped object.
 * RemoveItem decrements a stack and destroys the entry when its count is one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryCraft : InventoryPanel {

	static InventoryCraft _instance;

	public static InventoryCraft Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryCraft> ();
			}
			return _instance;
		}
	}
	
	//Main method for AddItem events and operations on the panel
	public override void AddItem (InventoryItem incomingItem) {
		// Dropping an item this panel already owns changes nothing.
		if (incomingItem.parentInventory == this) {
			return;
		}

		if (itemsDictionary.ContainsKey (incomingItem.type)) {
			InventoryItem item = itemsDictionary [incomingItem.type];
			// The backpack must hold this type, or the indexer throws before the cap is checked.
			InventoryItem itemInBack = InventoryBackpack.Instance.itemsDictionary [incomingItem.type];
			if (item.count < itemInBack.count) {
				item.count++;
			}
			Destroy (incomingItem.gameObject);
		} else {
			incomingItem.transform.SetParent (transform);
			incomingItem.parentInventory = this;
			incomingItem.canvasGroup.blocksRaycasts = true;
			itemsDictionary.Add (incomingItem.type, incomingItem);
		}
	}

	public override void RemoveItem (InventoryItem item) {

		if (item.parentInventory == this) {
			RemoveItem (item.type);
		}
	}

	public override void RemoveItem (ItemType type) {
		if (itemsDictionary.ContainsKey (type)) {
			InventoryItem item = itemsDictionary [type];
			if (item.count > 1) {
				item.count--;
			} else {
				itemsDictionary.Remove (type);
				Destroy (item.gameObject);
			}
		}
	}
}
