/*
 * Shows one building recipe. Set fills the icon, the name and one IngredientItem row per
 * ingredient, and hides spare rows. Every frame, Update enables the craft button only if
 * CheckCanCraft passes. Craft consumes each ingredient count through GameController and then
 * refreshes the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecipeDetailsBuildings : MonoBehaviour
{
	private static RecipeDetailsBuildings _instance;
	public Image icon;
	public Text Recname;
	private IngredientItem[] _ingredients;

	public CraftingRecipe recipe;
	public Button ButtonCraft;

	public static RecipeDetailsBuildings Instance
	{
		get
		{
			// Finds the first instance in the scene on first access and caches it.
			if (_instance == null)
				_instance = FindObjectOfType<RecipeDetailsBuildings>();
			return _instance;
		}
	}

	public IngredientItem[] ingredients
	{
		get
		{
			// The child rows are cached on first access, so rows added later are not seen.
			if (_ingredients == null)
				_ingredients = GetComponentsInChildren<IngredientItem>();
			return _ingredients;
		}
	}

	public void Set(CraftingRecipe rcp)
	{
		recipe = rcp;
		icon.sprite = ItemsSetup.Instance.GetItemSprite(rcp.result);
		Recname.text = ItemsSetup.Instance.GetName(rcp.result);
		for (int i = 0; i < ingredients.Length; i++)
		{
			if (i < rcp.ingredients.Length)
			{
				ingredients[i].gameObject.SetActive(true);
				ingredients[i].Set(rcp.ingredients[i]);
			}
			else
			{
				ingredients[i].gameObject.SetActive(false);
			}
		}
	}

	public void UpdateCount()
	{
		// There must be at least as many rows as recipe ingredients, because this method and
		// CheckCanCraft index rows by ingredient position.
		for (int i = 0; i < recipe.ingredients.Length; i++)
			ingredients[i].UpdateCount();
	}
	void Update()
	{
		ButtonCraft.interactable = CheckCanCraft();
	}
	public void Craft()
	{
		if (CheckCanCraft())
		{
			foreach (CraftingIngredient i in recipe.ingredients)
			{
				for (int c = 0; c < i.count; c++)
				{
					GameController.Instance.ConsumeItem(i.type);
				}
			}

			UpdateCount();
		}
	}

	public bool CheckCanCraft()
	{
		bool able = true;

		// Stops at the first row that is short. A recipe with no ingredients always counts as
		// craftable.
		for (int i = 0; i < recipe.ingredients.Length; i++)
		{

			if (!ingredients[i].isEnough)
			{
				able = false;
				break;
			}
		}

		return able;
	}


}
