/*
 * Detects melee hits through a weapon's trigger collider. Player weapons react to the Animal, bot
 * and Tree tags, and bot weapons react only to Player. Each hit disables the shared melee trigger
 * and marks the current weapon's swing done, so one swing lands on one target. Damage comes from
 * the current weapon entry of the WeaponController.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour {

    public WeaponController weaponController;
    public bool IsBot;
	void Start () {
        // Falls back to a WeaponController on a parent when none is assigned in the inspector.
        if (weaponController == null)
        {
            weaponController = GetComponentInParent<WeaponController>();
        }
	}



	void Update () {
	
	}


    public void OnTriggerEnter(Collider other)
    {
        if (!IsBot)
        {
            if (other.tag == "Animal")
            {
                weaponController.meleeTrigger.enabled = false;
                AnimalBotController animal = other.GetComponent<AnimalBotController>();
                if (animal != null)
                {
                    // Int Range excludes the max, so damage runs from half the weapon damage up to
                    // one less than full. For damage 10, the result is a value from 5 to 9.
                    int damage = UnityEngine.Random.Range(weaponController.weapons[weaponController.currentWeaponId].damage / 2, weaponController.weapons[weaponController.currentWeaponId].damage);
                    animal.GetHit(damage);
                }


                weaponController.meleeTrigger.enabled = false;
                weaponController.weapons[weaponController.currentWeaponId].swingDone = true;
            }
            else if (other.tag == "bot")
            {
                // Every bot hit raises the global aggression counter, even if the bot has no
                // Player component.
                GameController.Instance.agression++;
                Debug.Log("AGAIN : " + other.gameObject.name);
                weaponController.meleeTrigger.enabled = false;
                Player player = other.GetComponent<Player>();
                if (player != null)
                {
                    int damage = UnityEngine.Random.Range(weaponController.weapons[weaponController.currentWeaponId].damage / 2, weaponController.weapons[weaponController.currentWeaponId].damage);
                    // The health bar shows the bot's health as read before this hit's damage is
                    // subtracted.
                    GameController.Instance.playerData.barHPobj.gameObject.SetActive(true);
                    GameController.Instance.playerData.barHPobj.SetMax(player.maxhealth);
                    GameController.Instance.playerData.barHPobj.SetCurrent(player.health);
                    GameController.Instance.playerData.barHPobj.Activebar(4);
                    player.timer = 5f;
                    player.hit = true;
                    player.health -= damage;
                }
                


                weaponController.meleeTrigger.enabled = false;
                weaponController.weapons[weaponController.currentWeaponId].swingDone = true;
            }
            else if (other.tag == "Tree")
            {
                // Only Melee-type weapons affect trees; other weapon types leave the trigger
                // enabled here.
                if (weaponController.weapons[weaponController.currentWeaponId].weaponType == WeaponType.Melee)
                {
                    TreeController tree = other.GetComponentInParent<TreeController>();
                    if (tree != null)
                    {

                        // Ordinary trees lose 1 health per hit whatever the weapon. isWater trees
                        // change only under a Machete, by the weapon's damage value passed as
                        // given.
                        if (!tree.isWater)
                        {
                            tree.ChangeHealth(-1);
                        }
                        else if (weaponController.currentWeaponType == ItemType.Machete)
                        {
                            tree.ChangeHealth(weaponController.weapons[weaponController.currentWeaponId].damage);
                        }
                    }

                    weaponController.meleeTrigger.enabled = false;
                    weaponController.weapons[weaponController.currentWeaponId].swingDone = true;

                }
            }
        }
        else
        {
            // Bot weapons use the same half-to-full damage range and apply it through
            // PlayerController.GetHit.
            if (other.tag == "Player")
            {
                weaponController.meleeTrigger.enabled = false;
                PlayerController player = other.GetComponent<PlayerController>();
                if (player != null)
                {
                    int damage = UnityEngine.Random.Range(weaponController.weapons[weaponController.currentWeaponId].damage / 2, weaponController.weapons[weaponController.currentWeaponId].damage);
                    player.GetHit(damage);
                }


                weaponController.meleeTrigger.enabled = false;
                weaponController.weapons[weaponController.currentWeaponId].swingDone = true;
            
           
            }
        }

    }
}
