/*
 * Sets a Text label to a display name for the type of the linked InventoryItem, chosen once in
 * Start by a switch over ItemType.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemNameRes : MonoBehaviour {   
    /// <summary>
    /// Must be assigned before Start runs, because its type is read there.
    /// </summary>
    public InventoryItem inv;
    /// <summary>
    /// Text component on the same GameObject, fetched in Start.
    /// </summary>
    private Text txt;
    /// <summary>
    /// Start runs once per component, so the label is chosen when the object first becomes active
    /// and enabled.
    /// </summary>
    void Start () {
        txt= GetComponent<Text>();
         // Types with an empty case, such as Cloth, Leather, Rope, Carrot and the three clothing
         // types, or with no case at all, leave the label's existing text unchanged; the text is
         // not refreshed if inv.type changes later.
         switch (inv.type) {
            // Fists get an empty label rather than a name.
            case ItemType.Fists:
                txt.text = "";
            break;
            case ItemType.AnimalSkin:
                txt.text = "Animal Skin";
            break;      
            case ItemType.PickAxe:
                txt.text = "Pick Axe";
                break;
            case ItemType.Knife:
                txt.text = "Knife";
            break;
            case ItemType.Axe:
                txt.text = "Axe";
            break;
            // Club is labelled Stone Axe, not Club.
            case ItemType.Club:
                txt.text = "Stone Axe";
            break;
             case ItemType.Sword:
                txt.text = "Sword";
            break;
            case ItemType.Bow:
                txt.text = "Bow";
            break;
             case ItemType.Arrow:
                txt.text = "Arrow";
            break;
            case ItemType.FishingPole:
                txt.text = "Fishing Pole";
            break;
            case ItemType.Wood:
                txt.text = "Wood";
            break;
            case ItemType.Stone:
                txt.text = "Stone";
            break;
            case ItemType.Iron:
                txt.text = "Iron";
            break;
            case ItemType.Flint:
                txt.text = "Flint";
            break;
            case ItemType.Fiber:
                txt.text = "Fiber";
            break;
            case ItemType.Charcoal:
                txt.text = "Charcoal";
            break;
            case ItemType.Cloth:
                break;
            case ItemType.Leather:
                break;
            case ItemType.Rope:
                break;
            case ItemType.Flower:
                txt.text = "Flower";
                break;
            // Seed types are labelled with the plant name alone, so SunflowerSeed shows Sunflower.
            case ItemType.SunflowerSeed:
                txt.text = "Sunflower";
                break;
            case ItemType.CornSeed:
                txt.text = "Corn";
                break;
            case ItemType.CarrotSeed:
                txt.text = "Carrot";
                break;
            case ItemType.Carrot:
                break;
            // The Bottle type is labelled Water rather than by its type name.
            case ItemType.Bottle:
                txt.text = "Water";
                break;
            case ItemType.Oil:
                txt.text = "Oil";

                break;

            case ItemType.ClothShirt:
                break;
            case ItemType.ClothPlants:
                break;
            case ItemType.ClothBoots:
                break;
            case ItemType.Campfire:
                txt.text = "Campfire";

                break;
            case ItemType.FirstAidAdd:
               txt.text = "First AID";

                break;

            case ItemType.Fish:
                txt.text = "Fish";
                break;
            case ItemType.Meat:
                txt.text = "Meat";
                break;
            case ItemType.FriedMeat:
                txt.text = "Fried Meat";
                break;
            case ItemType.HealPotion:
                txt.text = "Heal Potion";
                break; 
        
            // Building and furniture types share a B prefix and are labelled without it, so BFloor
            // shows Floor and BWallWD shows Door.
            case ItemType.BFloor:
                txt.text = "Floor";
                break;
            case ItemType.BRoof:
                txt.text = "Roof";
                break;
            case ItemType.BWall:
                txt.text = "Wall";
                break;
            case ItemType.BWallWD:
                txt.text = "Door";
                break;
            case ItemType.BWallWW:
                txt.text = "Window";
                break;
            case ItemType.BTable:
                // The three table sizes map BTable to Big Table, BTableM to Table and BTableS to
                // Small Table.
                txt.text = "Big Table";
                break;
            case ItemType.BTableM:
                txt.text = "Table";
                break;
            case ItemType.BTableS:
                txt.text = "Small Table";
                break;
            case ItemType.BStair:
                txt.text = "Stair";
                break;
            case ItemType.BBed:
                txt.text = "Bed";
                break;
            case ItemType.BBox:
                txt.text = "Box";
                break; 
            case ItemType.BTableA:
                // These labels are written without spaces, unlike most others.
                txt.text = "ChemistryTable";
                break;
            case ItemType.BTableW:
                txt.text = "WeaponTable";
                break;
            case ItemType.BTableB:
                txt.text = "WorkShop";
                break;
            case ItemType.BTorch:
                txt.text = "Torch";
                break; 
            case ItemType.BMetalTrap:
                txt.text = "MetalTrap";
                break;

        }
	}  
}
