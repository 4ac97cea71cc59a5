/*
 * A container tagged Loot whose contents are the whatToLoot entries. Finite random boxes replace
 * that array at Start with up to three usable or edible items. A repeating timer runs only for
 * containers with more than one loot and a refresh period. LootCountDecrese destroys the object
 * when an infinite container's loot count runs out.
 */
using UnityEngine;

public class WaterLoot : MonoBehaviour
{
    public CraftingIngredient[] whatToLoot = new CraftingIngredient[1];
    public int lootsCount = 1;
    public bool isFinite = true;
    public bool isBox = true;

    public int CurrenSize;
    public int MaxSize = 5;

    public int RandomPercent = 2;

    public bool isRandomBox;

    float refreshingTimer;
    public float slowRepeatRate = 1.0f;

    public bool hasRefreshingPeriod = true;
    public float refreshingPeriod = 5f;

    public ItemType type = ItemType.HealthPack;
    public int RandomK = 60;
    public SpawnItems parentSI;

    public bool canLoot = true;
    public bool doDestroyObject = true;
    public bool isEventTrigger;
    public bool own;


    void Start()
    {
        if (isFinite && isRandomBox)
        {
            // The int upper bound is exclusive, so this gives 0 to 3 slots and a random box can
            // start empty.
            int count = UnityEngine.Random.Range(0, 4);
            whatToLoot = new CraftingIngredient[count];

            for (int i = 0; i < whatToLoot.Length; i++)
            {
                whatToLoot[i] = new CraftingIngredient();
                // Each slot walks the item dictionary and takes the first key whose roll of 0–99
                // is at or below RandomPercent (3 in 100 when it is 2) and that is a non-Fists
                // Use or Eat item. If no key passes, the slot keeps a default ingredient.
                foreach (ItemType item in ItemsSetup.Instance.itemsDictionary.Keys)
                {
                    if (Random.Range(0, 100) <= RandomPercent)
                    {
                        ItemStats itemStats = ItemsSetup.Instance.itemsDictionary[item];
                        if (itemStats.usingType == ItemUsingType.Use
                            || itemStats.usingType == ItemUsingType.Eat)
                        {
                            if (itemStats.type != ItemType.Fists)
                            {
                                whatToLoot[i].type = item;
                                // The count is 1 or 2, because the int upper bound is exclusive.
                                whatToLoot[i].count = Random.Range(1, 3);
                                break;
                            }
                        }
                    }
                }
            }
        }


        refreshingTimer = refreshingPeriod;

        if (lootsCount > 1 && hasRefreshingPeriod)
        {
            InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
        }

        gameObject.tag = "Loot";
    }

    void SlowUpdate()
    {
        refreshingTimer -= slowRepeatRate;
        if (refreshingTimer <= 0f)
        {
            refreshingTimer = refreshingPeriod;
        }
    }

    public void LootCountDecrese()
    {
        if (!isFinite)
        {
            lootsCount--;
            if (lootsCount <= 0)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
