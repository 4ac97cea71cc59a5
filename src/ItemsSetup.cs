/*
 * Central catalogue of item stats. The weapons, foods and others arrays set in the inspector are
 * merged on first access into itemsDictionary, keyed by ItemType. The inventory and recipe code
 * read names, sprites, prefabs and using types from it. String lookups match an enum value's name
 * exactly and fall back to Fists when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsSetup : MonoBehaviour {

	static ItemsSetup _instance;
	public static ItemsSetup Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<ItemsSetup> ();
			}
			return _instance;
		}
	}

	public ItemStats[] weapons;
	public FoodStats[] foods;
	public ItemStats[] others;

	Dictionary<ItemType, ItemStats> _itemsDictionary;
	public Dictionary<ItemType, ItemStats> itemsDictionary {
		get {
			if (_itemsDictionary == null) {
				_itemsDictionary = new Dictionary<ItemType, ItemStats> ();
				foreach (var w in weapons) {
					_itemsDictionary.Add (w.type, w);
				}
				foreach (var w in foods) {
					// FoodStats entries go into the same dictionary. A type repeated anywhere
					// across the three arrays makes Add throw.
					_itemsDictionary.Add (w.type, w);
				}
				foreach (var w in others) {
					_itemsDictionary.Add (w.type, w);
				}
			}
			return _itemsDictionary;
		}
	}

	public string GetName (ItemType type) {
		return itemsDictionary [type].itemName;
	}

	public ItemType GetType (string type) {
		ItemType resultType = ItemType.Fists;
		// The comparison is case-sensitive, so "bow" does not match Bow and returns Fists.
		foreach (ItemType it in System.Enum.GetValues(typeof(ItemType))) {
			if (it.ToString ()==type) {
				resultType = it;
				break;
			}
		}
		return resultType;
	}

	public GameObject GetPrefab (string type) {
		ItemType itemType = ItemType.Fists;
		foreach (ItemType it in System.Enum.GetValues(typeof(ItemType))) {
			if (it.ToString ()==type) {
				itemType = it;
				break;
			}
		}
		return itemsDictionary [itemType].prefab;
	}

	public Sprite GetItemSprite (ItemType type) {
		return itemsDictionary [type].inventoryItemSprite;
	}


	public CraftingRecipe[] recipes;

}
