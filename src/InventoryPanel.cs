/*
 * Base class for the inventory panels. It receives pointer drops and forwards the static
 * InventoryItem.itemBeingDragged to the subclass's AddItem. AddItemButton re-parents an item,
 * marks this panel as its owner, re-enables its raycasts and registers it by type. itemsDictionary
 * is built from the item children present on first access and is afterwards kept current by the
 * add and remove methods rather than rescanned.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class InventoryPanel : MonoBehaviour, IDropHandler {

	static InventoryPanel _instance;

	/// <summary>
	/// Returns the first panel of any subclass found in the scene, cached in this base-class field,
	/// which is separate from each subclass's own Instance.
	/// </summary>
	public static InventoryPanel Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<InventoryPanel> ();
			}
			return _instance;
		}
	}

	Dictionary<ItemType, InventoryItem> _itemsDictionary;

	public Dictionary<ItemType, InventoryItem> itemsDictionary {
		get {
			if (_itemsDictionary == null) {
				InventoryItem[] itemsArray = GetComponentsInChildren<InventoryItem> ();
				_itemsDictionary = new Dictionary<ItemType, InventoryItem> ();
				foreach (InventoryItem item in itemsArray) {
					// Add throws on a duplicate key, so two child items of the same type under one
					// panel fail on first access.
					_itemsDictionary.Add (item.type, item);
				}
			}
			return _itemsDictionary;
		}
	}

	List<InventoryItem> _items;

	public List<InventoryItem> items {
		get {
			if (_items == null) {
				// A snapshot of the children taken once; AddItemButton and RemoveItem do not
				// update it.
				_items = GetComponentsInChildren<InventoryItem> ().ToList ();
			}
			return _items;
		}
	}

	GridLayoutGroup _gridLayoutGroup;

	public GridLayoutGroup gridLayoutGroup {
		get {
			if (_gridLayoutGroup == null) {
				_gridLayoutGroup = GetComponent<GridLayoutGroup> ();
			}
			return _gridLayoutGroup;
		}
		set {
			_gridLayoutGroup = value;
		}
	}

	//Main method for Drop events and operations on the panel
	public virtual void OnDrop (PointerEventData eventData) {

		if (InventoryItem.itemBeingDragged != null) {
			AddItem (InventoryItem.itemBeingDragged);
		}
	}

	//Basic method for adding an item, child class can overridit to implement special slot-dependent behaviour
	public virtual void AddItemButton (InventoryItem incomingItem) {
		// Passing false keeps the item's local position, rotation and scale rather than its world
		// placement from the drag.
		incomingItem.transform.SetParent (transform, false);
		incomingItem.parentInventory = this;
		incomingItem.canvasGroup.blocksRaycasts = true;
		// Throws if the type is already registered, so callers must check ContainsKey or remove
		// the existing entry first.
		itemsDictionary.Add (incomingItem.type, incomingItem);
	}

	//Main method for AddItem events and operations on the panel
	public abstract void AddItem (InventoryItem incomingItem);

	public abstract void RemoveItem (InventoryItem item);
	public abstract void RemoveItem (ItemType type);
}
