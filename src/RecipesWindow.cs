/*
 * Builds the crafting recipe list as buttons under recipesGridTrf, one per ItemsSetup recipe whose
 * recList matches, selects the first, and shows each button as active or inactive by whether
 * InventoryBackpack holds its ingredients. OnEnable clears the grid, builds for the player's
 * recList, then calls changeReclist, which clears and rebuilds again, so the buttons that remain
 * are the ones changeReclist made.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipesWindow : MonoBehaviour
{
    private static RecipesWindow _instance;
    /// <summary>
    /// Lazily found in the scene and cached; null when no RecipesWindow exists.
    /// </summary>
    public static RecipesWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
            }
            return _instance;
        }
    }
    public GameObject recipeItemPrefab;
    public Transform recipesGridTrf;
    public List<RecipeItem> recipeItems;
    private bool isStarted;
    private bool isInitialized;
    public Color activeColor = Color.white;
    public Color inactiveColor = Color.gray;
    public Sprite ActiveSprite;
    public Sprite inActiveSprite;
    public PlayerData pdata;
    void Start()
    {
        isStarted = true;
    }
    public void DeleteChildrens(Transform tr)
    {
        // Also matches a RecipeItem on tr itself; Destroy takes effect at the end of the frame.
        var list = tr.GetComponentsInChildren<RecipeItem>();
        foreach (var i in list)
        {
            Destroy(i.gameObject);
        }  
    }
    void OnEnable()
    {
       DeleteChildrens(recipesGridTrf);
        // isInitialized is never assigned in this class, so building depends only on isStarted;
        // the first OnEnable runs before Start, while isStarted is still false.
        if (!isInitialized && isStarted)
        {
            recipeItems = new List<RecipeItem>();          
            foreach (var recipe in ItemsSetup.Instance.recipes)
            {
                 if (recipe.recList == GameController.Instance.playerData.recList) {
                  var recipeItem = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();
                  recipeItem.craftingRecipe = recipe;
                  recipeItem.transform.SetParent(recipesGridTrf, false);
                  recipeItem.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
                  recipeItem.name = recipeItem.text.text + recipeItem.name;
                  recipeItems.Add(recipeItem);
                 }

            }
        }
        if (recipeItems != null && recipeItems.Count > 0)
        {
            // Clicks the first button so a recipe is selected whenever the list is shown.
            recipeItems.First().ItemClick();
        }
        UpdateAvailability();
        changeReclist(GameController.Instance.playerData.recList.ToString());
    }
     public void changeReclist(string recipetype)
     {
         DeleteChildrens(recipesGridTrf);
        if (!isInitialized && isStarted)
        {           
            
            recipeItems = new List<RecipeItem>();          
            foreach (var recipe in ItemsSetup.Instance.recipes)
            {
                 // The recipe's recList is compared by its enum name, so recipetype must be that
                 // exact name.
                 if (recipe.recList.ToString() == recipetype) {
                  var recipeItem = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();
                  recipeItem.craftingRecipe = recipe;
                  recipeItem.transform.SetParent(recipesGridTrf, false);
                  recipeItem.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
                  recipeItem.name = recipeItem.text.text + recipeItem.name;
                  recipeItems.Add(recipeItem);
                 }

            }
        }
        if (recipeItems != null && recipeItems.Count > 0)
        {           
                recipeItems.First().ItemClick();
        }

        UpdateAvailability();
     }

    public void UpdateAvailability()
    {
        foreach (var recipeItem in recipeItems)
        {
            var available = true;
            foreach (var ingr in recipeItem.craftingRecipe.ingredients)
            {
                // A recipe is available only if every ingredient is held in at least its count:
                // needing 3 of a type while holding 2 makes it inactive.
                if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingr.type) ||
                    ingr.count > InventoryBackpack.Instance.itemsDictionary[ingr.type].count)
                {
                    available = false;
                    break;
                }
            }

            var colors = recipeItem.button.colors;
            var buttonImage = recipeItem.GetComponent<Image>();

            // Only the sprite changes here.
            buttonImage.sprite = available ? ActiveSprite : inActiveSprite;
        }
    }
}
