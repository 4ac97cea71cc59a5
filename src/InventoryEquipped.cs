/*
 * Panel for equipped gear. It accepts only Equip-type items dragged from the backpack, and a new
 * item replaces an equipped item of the same item class. After a drop, an item that now belongs to
 * this panel is passed to the weapon controller through ChangeWeaponTo. Removal destroys the entry
 * with no stack counting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryEquipped : InventoryPanel {

	static InventoryEquipped _instance;

	public static InventoryEquipped Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryEquipped> ();
			}
			return _instance;
		}
	}

	//Main method for Drop events and operations on the panel
	public override void OnDrop (PointerEventData eventData) {
		base.OnDrop (eventData);

		// base.OnDrop has already run AddItem, so this check tells whether the drop was accepted
		// and moved the item's ownership to this panel.
		if (InventoryItem.itemBeingDragged != null && InventoryItem.itemBeingDragged.parentInventory == this) {
			GameController.Instance.weaponController.ChangeWeaponTo(InventoryItem.itemBeingDragged.type);
		}
	}

	//Main method for AddItem events and operations on the panel
	public override void AddItem (InventoryItem incomingItem) {

		//bow into equipped if was in back and isequip type
		if (incomingItem.usingType == ItemUsingType.Equip && incomingItem.parentInventory is InventoryBackpack) {
			if (itemsDictionary.Values.Any (i => i.itemStats.itemClass == incomingItem.itemStats.itemClass)) {
				InventoryItem item = itemsDictionary.Values.First (i => i.itemStats.itemClass == incomingItem.itemStats.itemClass);
				RemoveItem (item);
			}

			// Equipped buttons hide their stack count.
			incomingItem.showCount = false;
			AddItemButton (incomingItem);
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

}
