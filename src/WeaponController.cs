using UnityEngine;
using System.Linq;

public class WeaponController : MonoBehaviour
{
    public GameController gameController;
    public GameObject inventoryPanel;
    public GameObject playingPanel;
    public GameObject BoxPanel;
    public GameObject BaseBuilderPanel;
    public bool isAttacking;
    public bool isBot;
    public Weapon[] weapons;
    public int defaultWeaponId;

    public Transform arm;
    public Transform armRotator;

    public int currentWeaponId;
    public ItemType currentWeaponType;

    public bool isFire = false;
    public GameObject fireFlare;

    void Awake()
    {
        if (!isBot)
        {
            foreach (Weapon w in weapons)
            {
                w.wp = this;
                if (w.weaponObject != null)
                    w.weaponObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        if (!isBot)
        {
            fireFlare = GameObject.Find("GlobalFire");
            fireFlare.SetActive(false);
            weapons[4].isFlare = true;
        }
    }

    void Update()
    {
        if (isFire)
        {
            Fire();
        }
    }

    public void SetFire(bool on)
    {
        isFire = on;
        if (!on)
            weapons[currentWeaponId].ReleaseBow();
    }

    public void Fire()
    {
        weapons[currentWeaponId].Fire();
    }

    public void ArtTo(Vector3 target)
    {
        arm.LookAt(target);

        float x = arm.rotation.eulerAngles.x;
        float y = arm.rotation.eulerAngles.y;
        arm.rotation = Quaternion.Euler(new Vector3(x, y, 0));
    }

    public Collider meleeTrigger;
    public void SwitchMeleeTrigger(bool on)
    {
        meleeTrigger.enabled = on;
    }

    public void ChangeWeaponTo(ItemType type) //Изменение текущего оружия
    {
        int i;
        for (i = 0; i < weapons.Count(); i++)
        {
            if (weapons[i].itemType == type)
                break;
        }
        if (i < weapons.Count()) //если итерация цикла попала в допустимый диапазон слотов оружия
        {
            ItemStats item = ItemsSetup.Instance.itemsDictionary[type]; //Получаем доступ к предмету в инвентаре. (точнее его копии)
            if (weapons[i].weaponType == WeaponType.Gun)
            {
                if (weapons[i].bulletsInMag == 0)
                    weapons[i].StartCoroutine(weapons[i].WeaponRecharge());
                SetBullet(item.bullettype, i);
                GameController.Instance.playerData.WeaponStats.enabled = true;
            }
            else
            {
                GameController.Instance.playerData.WeaponStats.enabled = false;
            }
            Settype(type);
            SetNumber(i);
            ChangeWeaponTo(i);
            currentWeaponType = type;
        }
    }
    public void UpdateBullet() //обновляется поиск патронов на выбранный тип оружия, при переходах между оружиями(в ControllerWeapon)
    {
        for (int i = 0; i < weapons.Count(); i++)
        {
            if (weapons[i].weaponType == WeaponType.Gun)
            {
                ItemStats item = ItemsSetup.Instance.itemsDictionary[weapons[i].itemType];
                SetBullet(item.bullettype, i);
            }
        }
    }
    public void SetBullet(ItemType type, int i) //при смене оружия поиск патронов(вызывается в ChangeWeaponTo)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type)) //если в массиве есть патроны нужного типа
        {
            weapons[i].bulletsMag = InventoryBackpack.Instance.itemsDictionary[type].count; //количество оставшихся патронов увеличивается на количество найденых в инвентаре
        }
        else
        {
            weapons[i].bulletsMag = 0; //иначе обнуление количества магазинов
        }

        if (weapons[currentWeaponId].bulletsInMag == 0) //если оружие пустое, перезарядка
        {
            weapons[currentWeaponId].WeaponRechargeNow();
        }
    }

    public void SetNumber(int i) //запоминание номера стартового оружия
    {
        GameController.Instance.playerData.numberofweapon = i;
    }

    public void Settype(ItemType type) //запоминание типа стартового оружия 
    {
        GameController.Instance.playerData.typeofitem = type;
    }

    /// <summary>
    /// /изменение текущего оружия (отрисовка как оно называтеся с помощью префабов)
    /// </summary>
    public void ChangeWeaponTo(int id)
    {
        GameController.Instance.weaponController.UpdateBullet(); //распределение патронов по их нужному оружию
        weapons[currentWeaponId].SetActive(false);
        weapons[id].SetActive(true);

        if (weapons[id].weaponType == WeaponType.Melee)
        {
            BoxCollider box = meleeTrigger as BoxCollider;
            box.size = new Vector3(box.size.x, box.size.y, weapons[id].attackDistance);
            Vector3 offsetCenter = new Vector3();
            offsetCenter.Set(0, 0, (weapons[id].attackDistance - 1) / 2);
            box.center = offsetCenter;
        }
        currentWeaponId = id;
        if (!isBot)
            CloseInventory();
    }
    public void CloseInventory()
    {
        if (inventoryPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            inventoryPanel.SetActive(false);
            gameController.SetPause(false);
        }
        if (BoxPanel.activeSelf)
        {
            playingPanel.SetActive(true);
            BoxPanel.SetActive(false);
            BaseBuilderPanel.SetActive(false);
            gameController.SetPause(false);
        }
    }

    public void ChangeWeaponToZERO()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(false);
        }
    }

    /// <summary>
    /// Проверка на попадание лута в коллайдер
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Loot") //если это лут
        {
            gameController.ProcessLoot(other, true); //добавленме в лист
        }
    }

    /// <summary>
    /// Проверка на покидание лута около триггера
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Loot") //если это лут
        {
            gameController.ProcessLoot(other, false); //удаление из листа
        }
    }

    public void SwitchWeaponGUI()
    {
    }
}
