using UnityEngine;

[System.Serializable]
public class ItemStats
{
	//общее
	public ItemClass itemClass;

	public ItemType type;
	public string itemName;

	public int countOnStart = 1;
	public bool showCount = true;

	public ItemUsingType usingType;

	//Items action when used, created, picked up

	//for peeking / packing
	public bool hasMessageAfterLoot;
	public bool oneTimeMessageAfterLoot;
	public string messageAfterLoot;

	//for sleep
	public bool hasMessageAfterUse;
	public bool oneTimeMessageAfterUse;
	public string messageAfterUse;

	//для оружия
	public ItemType bullettype;

	//скин (префаб)
	public GameObject prefab;
	public Sprite inventoryItemSprite;
}
