/*
 * Quick-access bar with up to maxHotItemsCount buttons, one per type, for Eat, Use or Equip items
 * dragged from the backpack. Counts are refreshed either per type through UpdateItemCount or all
 * together from GameController's gathered counters. In both paths, a count of zero or less removes
 * the button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryHotPanel : InventoryPanel {

	static InventoryHotPanel _instance;

	public static InventoryHotPanel Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryHotPanel> ();
			}
			return _instance;
		}
	}

	public int maxHotItemsCount = 4;

	//Main method for AddItem events and operations on the panel
	public override void AddItem (InventoryItem incomingItem) {
		//Adding new items on the panel if it suits the type
		if (incomingItem.usingType == ItemUsingType.Eat || incomingItem.usingType == ItemUsingType.Use || incomingItem.usingType == ItemUsingType.Equip) {

			// Rejected drops are left unchanged. With the default limit of 4 and four buttons
			// shown, a fifth type is ignored, as is a second copy of a type already shown.
			if (incomingItem.parentInventory is InventoryBackpack && itemsDictionary.Count < maxHotItemsCount && !itemsDictionary.ContainsKey (incomingItem.type)) {
				AddItemButton (incomingItem);
			}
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
			itemsDictionary.Remove (type);
			Destroy (item.gameObject);
		}
	}

	public void UpdateItemCount (ItemType type, int count) {
		if (itemsDictionary.ContainsKey (type)) {
			InventoryItem item = itemsDictionary [type];

			if (item != null) {
				if (count > 0) {
					item.count = count;
				} else {
					RemoveItem (type);
				}
			}
		}
	}

	public void UpdateItemsCount () {
		// Iterates over a copy of the values, because RemoveItem changes itemsDictionary and would
		// break enumeration of the live collection.
		foreach (var it in new List<InventoryItem> (itemsDictionary.Values)) {
			var c = GameController.Instance.playerData.counterGathered [(int)it.type];
			if (c > 0) {
				it.count = c;
			} else {
				RemoveItem (it);
				Destroy(it.gameObject);
			}
		}

	}


}
