/*
 * Detail view for one crafting recipe. Set shows the result's icon and name, fills the child
 * IngredientItem rows in order, and hides rows beyond the recipe's ingredient count. Craft asks
 * GameController to craft only when every used row reports isEnough, then refreshes the weapon
 * controller's bullet.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetails : MonoBehaviour {

	static RecipeDetails _instance;

	public static RecipeDetails Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<RecipeDetails> ();
			}
			return _instance;
		}
	}

	public Image icon;
	public Text Recname;

	IngredientItem[] _ingredients;
	public IngredientItem[] ingredients {
		get {
			if (_ingredients == null) {
				_ingredients = GetComponentsInChildren<IngredientItem> ();
			}
			return _ingredients;
		}
	}

	public CraftingRecipe recipe;

	public void Set (CraftingRecipe rcp) {
		recipe = rcp;
		icon.sprite = ItemsSetup.Instance.GetItemSprite (rcp.result);
		Recname.text = ItemsSetup.Instance.GetName (rcp.result);
		for (int q = 0; q < ingredients.Length; q++) {
			// With four rows and a two-ingredient recipe, rows 0 and 1 are shown and filled, and
			// rows 2 and 3 are hidden.
			if (q < rcp.ingredients.Length) {
				ingredients [q].gameObject.SetActive (true);
				ingredients [q].Set (rcp.ingredients [q]);
			} else {
				ingredients [q].gameObject.SetActive (false);
			}
		}
	}

	public void UpdateCount () {
		// Loops over the recipe's ingredients rather than the rows, so Set must have run and the
		// recipe must not list more ingredients than there are rows.
		for (int q = 0; q < recipe.ingredients.Length; q++) {
			ingredients [q].UpdateCount ();
		}
	}

	public void Craft () {
		if (CheckCanCraft ()) {
			GameController.Instance.CraftItem (recipe);
			GameController.Instance.weaponController.UpdateBullet ();
		}
	}

	public bool CheckCanCraft () {
		bool canCraft = true;

		for (int q = 0; q < recipe.ingredients.Length; q++) {
			if (!ingredients [q].isEnough) {
				canCraft = false;
				break;
			}
		}
		return canCraft;
	}
}
