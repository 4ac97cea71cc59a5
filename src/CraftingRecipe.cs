/*
 * Serializable recipe: owning list, result item and required ingredients.
 */
using UnityEngine;

[System.Serializable]
public class CraftingRecipe {
    public RecipeList recList;
    public ItemType result;
    public CraftingIngredient[] ingredients;
}
