/*
 * Serializable pair of an item type and the quantity needed.
 */
using UnityEngine;

[System.Serializable]
public class CraftingIngredient {
    public ItemType type;
    public int count;
}
