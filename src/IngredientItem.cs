/*
 * Shows one crafting ingredient as an icon and a "name have/need" label, with the background green
 * when the backpack holds enough and red otherwise. Set fills it from a CraftingIngredient and
 * reads the count from InventoryBackpack, and UpdateCount refreshes it later. isEnough mirrors the
 * last color for callers to check.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredientItem : MonoBehaviour {

    private Image _icon;
    private Image _bgrImage;
    private Text _text;
    private string ingredientName;
    public Color greenColor = Color.green;
    public Color redColor = Color.red;
    public bool isEnough = false;
    public CraftingIngredient ingredient;

    /// <summary>
    /// Components are looked up on first use and cached: the icon on a child named Image, the
    /// background on this object, and the label on the first Text in children, inactive ones
    /// included.
    /// </summary>
    public Image icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = transform.Find("Image").GetComponent<Image>();
            }
            return _icon;
        }
    }

    public Image bgrImage
    {
        get
        {
            if (_bgrImage == null)
            {
                _bgrImage = GetComponent<Image>();
            }
            return _bgrImage;
        }
    }

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>(true);
            }
            return _text;
        }
    }

    public void SetIcon(ItemType type)
    {
        SetIcon(ItemsSetup.Instance.GetItemSprite(type));
    }
    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }

    /// <summary>
    /// Returns the display name without storing it; Set saves it into ingredientName.
    /// </summary>
    public string SetName(ItemType type)
    {
        ItemStats item = ItemsSetup.Instance.itemsDictionary[type];
        return item.itemName;
    }

    public void SetCount(int count)
    {
        // With a need of 3 and 2 in the backpack, the label reads "name 2/3", the background is
        // red and isEnough is false; at 3 or more it turns green.
        text.text = string.Format("{0} {1}/{2}",ingredientName ,count, ingredient.count);
        if (count < ingredient.count)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }

    public void UpdateCount() //обновление количества предметов при крафте
    {
        int count;
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type)) //если в инвентаре такой предмет
        {
            count = InventoryBackpack.Instance.itemsDictionary[ingredient.type].count; //записываем его количество
        }
        else
        {
            count = 0; //иначе обнуляем
        }
        SetCount(count);
    }

    public void SetIngredient(CraftingIngredient ingr)
    {
        ingredient = ingr;
    }

    public void Set(CraftingIngredient ingr)
    {
        SetIngredient(ingr);
        SetIcon(ingr.type);
        // The ingredient and its name must be set before UpdateCount, because SetCount reads both.
        ingredientName = SetName(ingr.type);
        UpdateCount();
    }

    // Установка картинки и количества предмета.
    public void Set(CraftingIngredient ingr, int count)
    {
        // This overload leaves ingredientName unchanged, so the label shows any earlier name or
        // none.
        SetIngredient(ingr);
        SetIcon(ingr.type);
        SetCount(count);
    }
}
