/*
 * Marks a GameObject as lootable, tags it Loot and holds what it yields in whatToLoot. When
 * doDestroyObject and own are both false, Start fills whatToLoot with random entries; otherwise
 * the inspector list is kept and type mirrors its first entry. With several loots and a refreshing
 * period, a repeating SlowUpdate re-enables looting after canLoot is cleared and removes or
 * disables the object once lootsCount drops to zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootItem : MonoBehaviour {

	public SpawnItems parentSI;
	public bool isEventTrigger;
	public ItemType type = ItemType.HealthPack;
    public CraftingIngredient[] whatToLoot=new CraftingIngredient[1];
	public bool isFinite=true;
    public int RandomK=60;
    public int lootsCount=1;
    public bool canLoot=true;
    public bool doDestroyObject=true;
    public bool hasRefreshingPeriod=true;
    public float refreshingPeriod=5f;
    public bool isWater=true;
    private float refreshingTimer;
    public float slowRepeatRate = 1f;
    public bool own = false;
    void Start ()
    {
        if (!doDestroyObject)
        {
            if (!own)
            {
                // Range on ints excludes the maximum, giving 0 to 3 entries; each picks the first
                // item type that wins a 1-in-RandomK draw (1 in 60 by default) and is a Poot or
                // Eat item other than Fists, with count 1 or 2; an entry where no type wins keeps
                // its default values.
                int max = UnityEngine.Random.Range(0, 4);
                whatToLoot = new CraftingIngredient[max];
                for (int ir = 0; ir < whatToLoot.Length; ir++)
                {
                    whatToLoot[ir] = new CraftingIngredient();

                    foreach (var itemType in ItemsSetup.Instance.itemsDictionary.Keys)
                    {
                        if (UnityEngine.Random.Range(0, RandomK) == 1)
                        {
                            if (ItemsSetup.Instance.itemsDictionary[itemType].usingType == ItemUsingType.Poot || ItemsSetup.Instance.itemsDictionary[itemType].usingType == ItemUsingType.Eat)
                                if (ItemsSetup.Instance.itemsDictionary[itemType].type != ItemType.Fists)
                                {
                                    whatToLoot[ir].type = itemType;
                                    whatToLoot[ir].count = UnityEngine.Random.Range(1, 3);
                                    break;
                                }
                        }
                    }

                }
            }
        }
        else
        {
            // Requires at least one element in whatToLoot.
            type = whatToLoot[0].type;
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
        if (lootsCount<=0) {
            if (doDestroyObject)
                Destroy(gameObject);
            else enabled=false;
        }
        if (!canLoot)
        {
            // With the defaults the timer drops by 1 per tick from 5, so looting is allowed again
            // on the fifth tick after canLoot went false.
            refreshingTimer -= slowRepeatRate;
            if (refreshingTimer <= 0)
            {
                canLoot = true;
                refreshingTimer = refreshingPeriod;
            }
        }
    }

}
