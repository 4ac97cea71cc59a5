/*
 * Runs one game scene: it is the central access point for the player's progress, inventory,
 * looting, crafting, the pursuit status and saving to PlayerPrefs. Start restores castle progress,
 * starting loot, the level and each saved item, and the item counts are replayed through
 * LootTheItem so that the backpack, hot panel and recipe windows update on the same path as normal
 * looting. ConsumeItem is the matching path for taking items away. Update drives the pursuit
 * countdown and the delayed scene reload that Replay and ReplayLevel request.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Backing field for the lazy singleton. It is filled on first access to Instance rather than
    /// in Awake.
    /// </summary>
    private static GameController _instance;
    public static GameController Instance
    {
        // Returns the GameController already in the scene if there is one. Otherwise it creates a
        // new GameObject named "GameController" with this component; RequireComponent makes Unity
        // add a PlayerData next to it.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
                if (_instance == null)
                {
                    var go = new GameObject("GameController");
                    _instance = go.AddComponent<GameController>();
                }
            }
            return _instance;
        }
    }
    public float fbGridSize = 2.72f;
    /// <summary>
    /// Format for the loot journal line; {0} receives the item's itemName, so an item named Stone
    /// gives "You picked up a Stone".
    /// </summary>
    public string lootPhraseFormat = "You picked up a {0}";
    /// <summary>
    /// Countdown in seconds used by AgreessionControl while the player is hiding. It starts at 15
    /// from this default, and AgreessionControl resets it to 10 whenever status falls back to 0.
    /// </summary>
    public float time2hide = 15;

    [Header("Звуки")]
    public AudioSource sndEat;
    public AudioSource sndFry;

    [Header("Список ботов")]
    public List<Collider> botsInRange;
    [Header("Список объектов")]
    public List<Collider> lootsInRange;

    [Header("Параметры игрока")]
    public int scores, playerXP, playerLVL, playerXPtogetLVL, playerXPtogetLVLprev;
    /// <summary>
    /// Cost in scores for one revive through NewLife.
    /// </summary>
    public int scoresToNewLife;
    public PlayerController playerController;
    public WeaponController weaponController;

    public PlayerData playerData;
    [HideInInspector]
    public Transform pltr;

    [Header("Параметры ботов")]
    public int botMax;
    public int botNum, botCounter;

    [Header("GUI")]
    public GameObject ScreenWin, ScreenLose, ScreenGameGUI, tutor, intro, joy, btnCreator, Slider, btnLoot;
    public Image joystickImage;

    bool tutorOpened = false;
    public GameObject CookButton;
    public bool canCook;

    public Text textToNewLife;

    public GameObject[] PMapa;

    //--Попапы--------
    public GameObject inventorypanel, boxpanel, plaingpanel, NextMission;

    private int _currentExpIdx = -1;
    public float explosionLife = 10;
    [Header("Объекты для крафта")]
    public GameObject fireplacePrefab;
    public GameObject bTable, bTableM, bTableS, bFloor, bWall, bWallWW, bWallWD, bStair, bSunflower, bCarrot, bCorn, bBed, bBox, bRoof, bTorch;
    public GameObject bTableW, bTableA, bTableB, bMetalTrap;

    public Creator creator;
    public BuildSaver buildsaver;
    private Transform creatorTr;

    [Header("Сообщения")]
    public LootJournal lootJournal;
    public StatBar savebar;
    public Text save;

    //Сон
    [Header("Сон")]
    public DayNightSurvival daynight;
    public GameObject textSleeping;
    public Image faderBlack1, faderBlack2;
    public GameObject btnSleep;
    public Sleeping bbed;

    //Полиция
    [Header("Полиция")]
    public int status, agression;
    public float multiple, aggroCount = 0f;
    public bool hide = false;
    public GameObject explosion;

    //Построить станцию
    [Header("Позиция станций")]
    public List<GameObject> stations;
    public GameObject btnStation;

    //Взрывчатка
    [Header("Взрывчатка")]
    public GameObject DayMessage, DynamiteMessage, NonDynamiteMessage;
    public int CountStation;
    public bool canMap;
    public GameObject currentDetonator;

    //Сохранить игру
    public bool setSave;
    public int n = 0;

    public bool startTime = false;

    public AudioSource DynamiteAudioSource;

    public AudioClip soundDynamite;

    /// <summary>
    /// Paired arrays for CastleBuildings: type[i] is the item required and count[i] is how many of
    /// it. count must be at least as long as type.
    /// </summary>
    public ItemType[] type;
    public int[] count;

    /// <summary>
    /// Wires PlayerData into the PlayerController, which must already be assigned in the inspector.
    /// It also finds the player and the Creator by their object names, so scene objects named
    /// "FPSController" and "Creator" must exist before Awake runs.
    /// </summary>
    void Awake()
    {
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;
        pltr = GameObject.Find("FPSController").GetComponent<Transform>();
        creator = GameObject.Find("Creator").GetComponent<Creator>();
        creatorTr = GameObject.Find("Creator").GetComponent<Transform>();
    }
    /// <summary>
    /// Counts calls and on every fourth one (the counter goes 1, 2, 3, then 4 exceeds 3) resets to
    /// 0 and calls Show on the object named "GBNHZshow".
    /// </summary>
    public void AddBotCounter()
    {
        botCounter++;
        if (botCounter > 3)
        {
            botCounter = 0;
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().Show();

        }
    }
    public void BtnSleep()
    {
        bbed.Sleeeep();
    }
    /// <summary>
    /// Adds XP and raises the level by at most one per call; any XP left beyond the new threshold
    /// is checked again on the next call. Worked numbers: reaching level 2 sets the threshold to
    /// (int)(2*1.414)=2, times 75, which is 150, and sets prev to (int)(1*1)*75=75.
    /// </summary>
    public void PlayerXPAdd(int x)
    {

        playerXP += x;
        if (playerXP >= playerXPtogetLVL)
        {
            playerLVL++;
            // The cast to int truncates L*sqrt(L) before the multiply by 75, so level 3 needs
            // (int)5.196*75 = 375 and level 4 needs 8*75 = 600.
            playerXPtogetLVL = (int)((playerLVL) * Mathf.Sqrt(playerLVL)) * 75;
            playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;
        }
    }
    /// <summary>
    /// The order matters. Castle pieces are restored first, then starting loot (fists), then the
    /// bot spawn rate for the level, the intro on first run, and finally the saved items and the
    /// hidden map parts.
    /// </summary>
    void Start()
    {

        // kPrefs is the number of castle pieces built so far. The first kPrefs entries of
        // castleNew are switched on, and the matching kozli entries are hidden, for the first nine
        // only.
        kPrefs = PlayerPrefs.GetInt("Castle1", 0);
        Debug.Log("Preeeefs " + kPrefs);
        for (int i = 0; i < kPrefs && i < castleNew.Length; i++)
        {
            Instance.castleNew[i].SetActive(true);
            if (i < 9)
            {
            
                Instance.kozli[i].SetActive(false);

            }
        }

        LoadStartingLoots();
        // Bot spawn interval by level: levels up to 1 give 4, level 2 gives 3, and level 3 and
        // above give 2.
        CurrentLevel = !PlayerPrefs.HasKey("CurrLvl") ? 0 : PlayerPrefs.GetInt("CurrLvl");
        if (CurrentLevel <= 0)
        {
            botSpawn = 4f;
        }
        if (CurrentLevel == 1)
        {
            botSpawn = 4f;
        }
        if (CurrentLevel == 2)
        {
            botSpawn = 3f;
        }
        if (CurrentLevel == 3)
        {
            botSpawn = 2f;
        }
        if (CurrentLevel >= 4)
        {
            botSpawn = 2f;
        }

        // "tutor_" is set to 1 by LoadMission, so the intro screen shows only while that key is 0
        // or missing.
        if (PlayerPrefs.GetInt("tutor_", 0) == 0)
        {
            LoadMission();
        }

        LoadAllItems();
        LoadPartsOfMap();
    }
    /// <summary>
    /// Grants one unit of each listed item through the normal loot path, so each unit also writes a
    /// journal line.
    /// </summary>
    public void AddItems()
    {
        LootTheItem(ItemType.Wood);
        LootTheItem(ItemType.Stone);
        LootTheItem(ItemType.Iron);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Campfire);
        LootTheItem(ItemType.AnimalSkin);
        LootTheItem(ItemType.Charcoal);
        LootTheItem(ItemType.Flint);
        LootTheItem(ItemType.Fiber);
        LootTheItem(ItemType.FirstAidAdd);

        LootTheItem(ItemType.WallSection);

        Debug.Log("<color=green>AddItems Ok...</color>");
    }
    public int CurrentLevel;
    /// <summary>
    /// Restores the XP, level and scores, then recomputes both XP thresholds from the level with
    /// the same formula PlayerXPAdd uses. It then re-grants every saved item type except Fists,
    /// which LoadStartingLoots has already given.
    /// </summary>
    public void LoadAllItems()
    {
        playerXP = !PlayerPrefs.HasKey("playerXP") ? 0 : PlayerPrefs.GetInt("playerXP");
        playerLVL = !PlayerPrefs.HasKey("playerLVL") ? 1 : PlayerPrefs.GetInt("playerLVL");
        scores = !PlayerPrefs.HasKey("scores") ? 0 : PlayerPrefs.GetInt("scores");
        playerXPtogetLVL = (int)((playerLVL) * Mathf.Sqrt(playerLVL)) * 75;
        playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;

        float daytime = !PlayerPrefs.HasKey("daytime") ? 0f : PlayerPrefs.GetFloat("daytime");
        foreach (ItemType it in System.Enum.GetValues(typeof(ItemType)))
        {
            if (it != ItemType.Fists)
                LoadItem(it);
        }
        // The position and rotation are restored only when all six keys exist. They were saved as
        // truncated ints, so the player comes back on whole-unit coordinates and is lifted 1 unit
        // on Y.
        if (PlayerPrefs.HasKey("PPX") && PlayerPrefs.HasKey("PPY") && PlayerPrefs.HasKey("PPZ") && PlayerPrefs.HasKey("PRX") && PlayerPrefs.HasKey("PRY") && PlayerPrefs.HasKey("PRZ"))
        {
            Vector3 PP = new Vector3(PlayerPrefs.GetInt("PPX"), PlayerPrefs.GetInt("PPY"), PlayerPrefs.GetInt("PPZ"));
            Vector3 PR = new Vector3(PlayerPrefs.GetInt("PRX"), PlayerPrefs.GetInt("PRY"), PlayerPrefs.GetInt("PRZ"));
            GameObject.Find("FPSController").transform.position = PP + new Vector3(0, 1, 0);
            GameObject.Find("FPSController").transform.rotation = Quaternion.Euler(PR);
        }

        // Stats default to 100 when no save exists.
        playerData.healthCurrent = PlayerPrefs.GetInt("Health", 100);
        playerData.energyCurrent = PlayerPrefs.GetInt("Energy", 100);
        playerData.fulnessCurrent = PlayerPrefs.GetInt("Fullnes", 100);

        Debug.Log("<color=green>LoadAllItems Ok...</color>");

    }
    /// <summary>
    /// Builds the next castle stage when the backpack holds every required type/count pair. kCastle
    /// comes from "Castle" (default 4) and is raised to at least 1. On success, kPrefs grows by
    /// kCastle. For example, kCastle 4 with 12 castleNew entries needs three successful builds
    /// before NextMission appears.
    /// </summary>
    public void CastleBuildings()
    {
        kCastle = PlayerPrefs.GetInt("Castle", 4);
        if (kCastle <= 1)
        {
            kCastle = 1;
        }
        bool canBuild = true;
        // The check stops at the first missing or short item and shows NonDynamiteMessage instead
        // of building anything.
        for (int i = 0; i < type.Length && canBuild != false; i++)
        {
            // A type that is missing from the dictionary counts as zero and fails the check.
            if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(type[i]))
            {
                canBuild = false;
                Instance.NonDynamiteMessage.SetActive(true);
            }
            else
            {
                if (InventoryBackpack.Instance.itemsDictionary[type[i]].count < count[i])
                {
                    canBuild = false;
                    Instance.NonDynamiteMessage.SetActive(true);
                }
            }
        }
        if (canBuild)
        {
            kPrefs += kCastle;
            // Consumes count[t] units of each type and, after every unit consumed, re-activates
            // castle pieces up to kPrefs. When kPrefs reaches the castleNew length, the
            // next-mission popup is shown.
            for (int t = 0; t < type.Length; t++)
            {
                for (int c = 0; c < count[t]; c++)
                {
                    Instance.ConsumeItem(type[t]);
                    for (int i = 0; i < kPrefs && i < castleNew.Length; i++)
                    {
                        Instance.castleNew[i].SetActive(true);
                        Instance.castleOld.SetActive(false);
                        if (i < 9)
                        {
                            Instance.kozli[i].SetActive(false);
                        }
                        if (kPrefs >= castleNew.Length)
                        {
                            Instance.NextMission.SetActive(true);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Advances CurrLvl and saves the score and XP. It also lowers kCastle by one for the next
    /// mission, so 4 becomes 3. The next CastleBuildings call reads that value back and raises it
    /// to at least 1.
    /// </summary>
    public void LoadNextMission()
    {
        CurrentLevel++;
        PlayerPrefs.SetInt("CurrLvl", CurrentLevel);
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("playerXP", playerXP);
        PlayerPrefs.SetInt("playerLVL", playerLVL);
        PlayerPrefs.DeleteKey("Castle");
        kCastle -= 1;
        PlayerPrefs.SetInt("Castle", kCastle);
        NextMission.SetActive(false);
    }
    /// <summary>
    /// Writes the player transform, up to three station positions, castle progress, swimming state,
    /// stats, XP and one count per item type. Positions and angles are truncated to ints before
    /// saving.
    /// </summary>
    public void SaveAllItems()
    {

        Vector3 PP = GameObject.Find("FPSController").transform.position;
        Vector3 PR = GameObject.Find("FPSController").transform.rotation.eulerAngles;
        // Each station slot maps to its own keys: station0 to PS1*, station1 to PS2*, station2 to
        // PS3*. An absent station deletes its keys so that no stale position survives.
        if (GameObject.Find("station0") == null)
        {
            PlayerPrefs.DeleteKey("PS1X");
            PlayerPrefs.DeleteKey("PS1Y");
            PlayerPrefs.DeleteKey("PS1Z");
        }
        else
        {
            Vector3 PS1 = GameObject.Find("station0").transform.position;
            PlayerPrefs.SetInt("PS1X", (int)PS1.x);
            PlayerPrefs.SetInt("PS1Y", (int)PS1.y);
            PlayerPrefs.SetInt("PS1Z", (int)PS1.z);
        }

        if (GameObject.Find("station1") == null)
        {
            PlayerPrefs.DeleteKey("PS2X");
            PlayerPrefs.DeleteKey("PS2Y");
            PlayerPrefs.DeleteKey("PS2Z");
        }
        else
        {
            Vector3 PS2 = GameObject.Find("station1").transform.position;
            PlayerPrefs.SetInt("PS2X", (int)PS2.x);
            PlayerPrefs.SetInt("PS2Y", (int)PS2.y);
            PlayerPrefs.SetInt("PS2Z", (int)PS2.z);
        }

        if (GameObject.Find("station2") == null)
        {
            PlayerPrefs.DeleteKey("PS3X");
            PlayerPrefs.DeleteKey("PS3Y");
            PlayerPrefs.DeleteKey("PS3Z");
        }
        else
        {
            Vector3 PS3 = GameObject.Find("station2").transform.position;
            PlayerPrefs.SetInt("PS3X", (int)PS3.x);
            PlayerPrefs.SetInt("PS3Y", (int)PS3.y);
            PlayerPrefs.SetInt("PS3Z", (int)PS3.z);
        }

        PlayerPrefs.SetInt("PPX", (int)PP.x);
        PlayerPrefs.SetInt("PPY", (int)PP.y);
        PlayerPrefs.SetInt("PPZ", (int)PP.z);
        PlayerPrefs.SetInt("PRX", (int)PR.x);
        PlayerPrefs.SetInt("PRY", (int)PR.y);
        PlayerPrefs.SetInt("PRZ", (int)PR.z);

        PlayerPrefs.SetInt("CurrLvl", CurrentLevel);
        PlayerPrefs.SetInt("Castle", kCastle);
        PlayerPrefs.SetInt("Castle1", kPrefs);

        // FindObjectOfType requires a SwimmingController in the scene; its inWater flag is stored
        // as 1 or 0.
        bool inWater = FindObjectOfType<SwimmingController>().inWater;
        if (inWater)
        {
            PlayerPrefs.SetInt("inWater", 1);
        }
        else
        {
            PlayerPrefs.SetInt("inWater", 0);
        }
        PlayerPrefs.SetInt("Health", (int)playerData.healthCurrent);
        PlayerPrefs.SetInt("Energy", (int)playerData.energyCurrent);
        PlayerPrefs.SetInt("Fullnes", (int)playerData.fulnessCurrent);
        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("playerXP", playerXP);
        PlayerPrefs.SetInt("playerLVL", playerLVL);
        PlayerPrefs.SetFloat("daytime", GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().time);
        // k drives the save progress bar from 1 to the number of ItemType values, with one step
        // per item saved.
        int k = 0;
        foreach (ItemType it in System.Enum.GetValues(typeof(ItemType)))
        {
            k++;
            savebar.SetMax(System.Enum.GetValues(typeof(ItemType)).Length);
            savebar.SetCurrent(k);
            SaveItem(it);
        }
        setSave = true;
        Debug.Log("<color=green>SaveAllItems Ok...</color>");
    }
    /// <summary>
    /// Coroutine that hides the save text and bar after 4 seconds. WaitForSeconds uses scaled time,
    /// so it does not complete while the game is paused at timeScale 0.
    /// </summary>
    public IEnumerator offsave()
    {
        yield return new WaitForSeconds(4f);
        save.enabled = false;
        savebar.gameObject.SetActive(false);
    }
    /// <summary>
    /// Every item type gets a key, "item" followed by its enum number. Absent or empty entries are
    /// written as 0, so loading never picks up an old count.
    /// </summary>
    void SaveItem(ItemType it)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(it))
        {
            if (InventoryBackpack.Instance.itemsDictionary[it].count > 0)
            {
                PlayerPrefs.SetInt("item" + ((int)it).ToString(), InventoryBackpack.Instance.itemsDictionary[it].count);
            }
            else
            {
                PlayerPrefs.SetInt("item" + ((int)it).ToString(), 0);
            }
        }
        else
        {
            PlayerPrefs.SetInt("item" + ((int)it).ToString(), 0);
        }

    }
    /// <summary>
    /// Rebuilds the stack by calling LootTheItem once per saved unit. A count of 5 therefore
    /// produces five UI updates and five journal lines.
    /// </summary>
    void LoadItem(ItemType it)
    {
        int hasItem = !PlayerPrefs.HasKey("item" + ((int)it).ToString()) ? 0 : PlayerPrefs.GetInt("item" + ((int)it).ToString());
        for (int i = 0; i < hasItem; i++)
        {
            LootTheItem(it);
        }
    }
    /// <summary>
    /// Revives only when scores cover scoresToNewLife. It subtracts that cost, refills health to
    /// healthMax, restores timeScale and input, and closes the lose screen.
    /// </summary>
    public void NewLife()
    {
        Debug.Log("QWE");
        if (scores >= scoresToNewLife)
        {
            scores -= scoresToNewLife;
            playerController.playerData.healthCurrent = playerController.playerData.healthMax;
            ShowJOY();
            Time.timeScale = 1;
            playerController.isActive = true;
            ScreenLose.SetActive(false);
            SetPause(false);
            Debug.Log("RELOAD");
        }
    }
    public void AddEnergy(int x)
    {
        playerData.energyCurrent += x;
    }
    /// <summary>
    /// Requires only that Meat is a key in the backpack, not that its count is above zero, plus the
    /// canCook flag. FriedMeat is added before the Meat is removed.
    /// </summary>
    public void Cook()
    {
        bool canFry = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat);
        if (canFry && canCook)
        {
            LootTheItem(ItemType.FriedMeat);
            ConsumeItem(ItemType.Meat);
            weaponController.CloseInventory();
            sndFry.Play();
        }
    }
    /// <summary>
    /// The result is granted first, then each ingredient is consumed ing.count times. ConsumeItem's
    /// return value is not checked.
    /// </summary>
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        LootTheItem(craftingRecipe.result);
        foreach (CraftingIngredient ing in craftingRecipe.ingredients)
        {
            for (var i = 0; i < ing.count; i++)
            {
                ConsumeItem(ing.type);
            }
        }
    }
    public void UseItem(int type)
    {
        CreateItem((ItemType)type);
    }
    RaycastHit hitInfo;
    /// <summary>
    /// isBuild is decided by whether go is non-null, so the value passed in is overwritten. A
    /// prefab is instantiated one player-forward step past the last raycast hit, reset to unit
    /// scale and passed to the creator. It is then parked at y=-1000 until placement. When type is
    /// 0 or more, the creator UI (button and slider) is revealed by setting its scale to 1. The
    /// non-build branch consumes the item instead.
    /// </summary>
    GameObject CreateObject(ItemType it, GameObject go, Quaternion q, Vector3 voffset, bool isBuild = false, int type = -1)
    {
        if (go != null)
        {
            isBuild = true;
            go = Instantiate(go, hitInfo.point + playerController.transform.forward, go.transform.rotation) as GameObject;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            creator.UpdateObj2(go);
        }
        else
        {
            isBuild = false;
        }
        go.transform.rotation = q;
        if (isBuild)
        {
            go.transform.position = new Vector3(0f, -1000f, 0f);
            if (type >= 0)
            {
                creator.obj = go;
                btnCreator.transform.localScale = new Vector3(1, 1, 1);
                Slider.transform.localScale = new Vector3(1, 1, 1);
                creator.objtype = it;
            }
        }
        else
        {
            ConsumeItem(it);
        }
        weaponController.CloseInventory();
        return go;
    }

    /// <summary>
    /// Called every frame from Update. status rises by at most one per frame while agression
    /// exceeds multiple*status, capped at 5. For example, with multiple 10, any agression above 0
    /// gives status 1, and status 2 needs more than 10.
    /// </summary>
    public void AgreessionControl()
    {
        if (agression > multiple * status && status < 5)
        {
            status++;
        }

        // The player counts as hiding once pursued (status above 0) with aggroCount below 1.
        // Status 0 clears hiding and resets the countdown to 10 seconds.
        if (status > 0)
        {
            if (aggroCount < 1)
                hide = true;
        }
        else
        {
            hide = false;
            time2hide = 10f;
        }

        // While hiding, the countdown runs on scaled deltaTime. At zero, agression and status
        // reset, and on the next frame the status-0 branch turns hiding off.
        if (hide && aggroCount < 1)
        {
            if (time2hide > 0)
            {
                time2hide -= Time.deltaTime;
            }
            else
            {
                agression = 0;
                status = 0;
            }
        }
    }
    /// <summary>
    /// Casts a ray straight down from the player to fill hitInfo, which CreateObject uses for
    /// placement. If nothing is below the player, nothing is created.
    /// </summary>
    public void CreateItem(ItemType type)
    {
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
        {
            CreateObject(stats.type, stats.prefab, stats.prefab.transform.rotation, new Vector3(0f, 0f, 0f), true, 1);
        }
    }
    /// <summary>
    /// The loot button stays visible on enter, or on exit if any other non-null loot collider
    /// remains in range. Duplicate adds are ignored.
    /// </summary>
    public void ProcessLoot(Collider other, bool isEnter)
    {
        btnLoot.SetActive(isEnter || lootsInRange.Any(l => l != null && l != other));
        if (isEnter)
        {
            if (!lootsInRange.Contains(other))
                lootsInRange.Add(other);

        }
        else
        {
            if (lootsInRange.Contains(other))
                lootsInRange.Remove(other);
        }
    }

    /// <summary>
    /// Handles the first non-null loot in range. A LootItem with doDestroyObject grants every
    /// whatToLoot entry count times directly. Any other LootItem opens the paused box panel and
    /// fills it through Loot2backpack. If nothing valid is in range, the button is hidden and the
    /// list is cleared.
    /// </summary>
    public void LootTheItem()
    {
        if (lootsInRange.Count(l => l != null) > 0)
        {
            LootItem li;
            var other = lootsInRange.FirstOrDefault(l => l != null);
            li = other.GetComponent<LootItem>();
            if (li != null)
            {
                if (li.doDestroyObject)
                {
                    weaponController.playingPanel.SetActive(true);
                    for (int i = 0; i < li.whatToLoot.Length; i++)
                    {
                        for (int i2 = 0; i2 < li.whatToLoot[i].count; i2++)
                        {
                            LootTheItem(li.whatToLoot[i].type);
                        }
                    }
                    SetPause(false);

                }
                else
                {
                    SetPause(true);
                    weaponController.BoxPanel.SetActive(true);
                    weaponController.playingPanel.SetActive(false);
                    Loot2backpack(li);

                }
            }
            // Colliders without a LootItem, and finite loot, leave the list. Their objects are
            // destroyed only for destroying loot whose type is not Bottle.
            if (li == null || li.isFinite)
            {
                if (lootsInRange.Contains(other))
                    lootsInRange.Remove(other);
                if (li != null && li.type != ItemType.Bottle && li.doDestroyObject)
                    Destroy(other.gameObject);
            }
            if (lootsInRange.Count <= 0)
            {
                btnLoot.SetActive(false);
            }
            if (li != null && li.doDestroyObject)
            {
                Destroy(li.gameObject);
                btnLoot.SetActive(false);
            }
        }
        else
        {
            btnLoot.SetActive(false);
            lootsInRange.Clear();
        }
    }

    public void LootTheItem(LootItem item)
    {
        LootTheItem(item.type);
    }

    /// <summary>
    /// Stores the LootItem in Box_pack.Instance.loot, which poot2backpack later writes back into,
    /// so this must run before poot2backpack for the same box. The whatToLoot entries are split
    /// into parallel type and count arrays for the box panel.
    /// </summary>
    public void Loot2backpack(LootItem item)
    {

        Box_pack.Instance.loot = item;
        InventoryBackpackBox.Instance.GatherAllitem();
        ItemType[] types = new ItemType[item.whatToLoot.Length];
        int[] counts = new int[item.whatToLoot.Length];
        for (int i = 0; i < item.whatToLoot.Length; i++)
        {

            types[i] = item.whatToLoot[i].type;
            counts[i] = item.whatToLoot[i].count;
        }
        weaponController.UpdateBullet();
        Loot2backpack(types, counts);
    }
    public void Loot2backpack(ItemType[] type, int[] count)
    {

        Box_pack.Instance.gridLayoutGroup.enabled = true;
        Box_pack.Instance.UpdateItemCount(type, count);
    }
    /// <summary>
    /// Copies every type still present in the box, in enum order, back into the stored loot's
    /// whatToLoot. It then removes each type known to ItemsSetup from both box inventories. An item
    /// left with a count of 3 in the box therefore remains in the loot as 3 for the next visit.
    /// </summary>
    public void poot2backpack()
    {
        List<ItemType> box_type = new List<ItemType>();
        List<int> box_count = new List<int>();
        foreach (ItemType it in System.Enum.GetValues(typeof(ItemType)))
        {
            if (Box_pack.Instance.itemsDictionary.ContainsKey(it))
            {
                box_type.Add(it);
                box_count.Add(Box_pack.Instance.itemsDictionary[it].count);
            }
        }
        poot2backpack(box_type, box_count);
        foreach (ItemType it in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            Box_pack.Instance.RemoveItem(it, true);
        }
        foreach (ItemType it in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            InventoryBackpackBox.Instance.RemoveItem(it, true);
        }
    }
    /// <summary>
    /// Replaces whatToLoot entirely with new ingredients. type and count must be the same length.
    /// </summary>
    public void poot2backpack(List<ItemType> type, List<int> count)
    {
        Box_pack.Instance.loot.whatToLoot = new CraftingIngredient[type.Count];
        for (int i = 0; i < type.Count; i++)
        {
            Box_pack.Instance.loot.whatToLoot[i] = new CraftingIngredient();
            Box_pack.Instance.loot.whatToLoot[i].type = type[i];
            Box_pack.Instance.loot.whatToLoot[i].count = count[i];
        }
    }
    /// <summary>
    /// Adds one unit: count becomes the existing count plus 1, or 1 for a new type. The backpack
    /// and hot panel receive that absolute count, then recipe availability is refreshed and a
    /// journal line is written.
    /// </summary>
    public void LootTheItem(ItemType type)
    {
        InventoryBackpack.Instance.gridLayoutGroup.enabled = true;
        var count = InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) ? InventoryBackpack.Instance.itemsDictionary[type].count + 1 : 1;
        InventoryBackpack.Instance.UpdateItemCount(type, count);
        InventoryHotPanel.Instance.UpdateItemCount(type, count);
        RecipeDetails.Instance.UpdateCount();
        RecipesWindow.Instance.UpdateAvailability();
        lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
    }

    float ktk = 0;
    float ktk2 = 0;
    GameObject go;
    public void UpdateItems()
    {
    }
    /// <summary>
    /// Returns false without changes when the type is absent or already at zero. The hot panel
    /// receives the count minus one, computed before RemoveItem is called.
    /// </summary>
    public bool ConsumeItem(ItemType type)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
        {
            if (InventoryBackpack.Instance.itemsDictionary[type].count > 0)
            {
                var count = InventoryBackpack.Instance.itemsDictionary[type].count;
                count--;

                InventoryBackpack.Instance.RemoveItem(type);
                InventoryHotPanel.Instance.UpdateItemCount(type, count);
                RecipeDetails.Instance.UpdateCount();
                RecipesWindow.Instance.UpdateAvailability();

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works on playerData.counterGathered indexed by the enum number, separately from the
    /// backpack. It decrements only when the value is above zero.
    /// </summary>
    public bool ConsumeItem(LootItem item)
    {
        if (playerData.counterGathered[(int)item.type] > 0)
        {
            playerData.counterGathered[(int)item.type] = playerData.counterGathered[(int)item.type] - 1;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Equips an instantiated copy of the backpack entry, so the type must already be in the
    /// backpack. LoadStartingLoots loots Fists before equipping them for this reason.
    /// </summary>
    public void Equip(ItemType type)
    {
        var item = Instantiate(InventoryBackpack.Instance.itemsDictionary[type]);
        item.parentInventory = InventoryBackpack.Instance;
        InventoryEquipped.Instance.AddItem(item);
        weaponController.ChangeWeaponTo(type);
    }
    /// <summary>
    /// Stats change only for FoodStats items and only if one unit was actually consumed.
    /// </summary>
    public void Eat(ItemType type)
    {
        var stats = ItemsSetup.Instance.itemsDictionary[type];
        if (stats is FoodStats)
        {
            var food = stats as FoodStats;
            if (ConsumeItem(type))
            {
                playerData.ChangeStats(food.healingAmount, food.energyAmount, food.fulnessAmount, food.oxygenAmount, food.waterAmount);
                sndEat.Play();
            }
        }
    }
    
    /// <summary>
    /// Opening the intro pauses the game, hides the game GUI and makes the joystick's first child
    /// image fully transparent; closing it reverses all three.
    /// </summary>
    public void SwitchIntro(bool on)
    {
        SetPause(!on);
        ScreenGameGUI.SetActive(!on);
        intro.SetActive(on);

        Color colorjoy = Color.white;
        if (on)
        {
            colorjoy.a = 0;
        }
        joy.transform.GetChild(0).GetComponent<Image>().color = (colorjoy);      
    }
    /// <summary>
    /// The "tutor" key marks the tutorial as already seen. On the first call the tutorial opens
    /// paused and the key is written, so later calls just unpause.
    /// </summary>
    public void OpenTutor()
    {
        tutorOpened = PlayerPrefs.HasKey("tutor");

        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);

            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }
    public void HideJOY()
    {
        joy.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }
    public void ShowJOY()
    {
        joy.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }
    public void LoadMission()
    {
        SwitchIntro(true);
        PlayerPrefs.SetInt("tutor_", 1);
    }
    /// <summary>
    /// Application.LoadLevel is the older scene-loading call. timeScale is reset so a pause does
    /// not carry into the menu.
    /// </summary>
    public void LoadMenu()
    {
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("menu");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Full reset: DeleteAll wipes every key, including XP, scores and the level. The tutorial flag
    /// and the ST*D zeros are then written back, and a scene reload is requested through Update.
    /// </summary>
    public void Replay()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");
        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");
        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");
        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");
        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");
        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");
        PlayerPrefs.DeleteKey("CurrLvl");
        PlayerPrefs.DeleteKey("Castle");
        PlayerPrefs.DeleteKey("Castle1");
        PlayerPrefs.DeleteKey("PS1X");
        PlayerPrefs.DeleteKey("PS1Y");
        PlayerPrefs.DeleteKey("PS1Z");
        PlayerPrefs.DeleteKey("PS2X");
        PlayerPrefs.DeleteKey("PS2Y");
        PlayerPrefs.DeleteKey("PS2Z");
        PlayerPrefs.DeleteKey("PS3X");
        PlayerPrefs.DeleteKey("PS3Y");
        PlayerPrefs.DeleteKey("PS3Z");
        PlayerPrefs.SetInt("ST1D", 0);
        PlayerPrefs.SetInt("ST2D", 0);
        PlayerPrefs.SetInt("ST3D", 0);
        PlayerPrefs.DeleteKey("scores");
        PlayerPrefs.DeleteKey("playerXP");
        PlayerPrefs.DeleteKey("playerLVL");
        PlayerPrefs.DeleteKey("inWater");
        ClearItem(ItemType.Wood);
        ClearItem(ItemType.Stone);
        ClearItem(ItemType.Iron);
        ClearItem(ItemType.Flower);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Campfire);
        ClearItem(ItemType.AnimalSkin);
        ClearItem(ItemType.Charcoal);
        ClearItem(ItemType.Flint);
        ClearItem(ItemType.Fiber);
        ClearItem(ItemType.CornSeed);
        ClearItem(ItemType.SunflowerSeed);
        ClearItem(ItemType.CarrotSeed);
        ClearItem(ItemType.Oil);
        ClearItem(ItemType.FirstAidAdd);
        ClearItem(ItemType.BWall);
        ClearItem(ItemType.BWallWD);
        ClearItem( ItemType.BWallWW);
        ClearItem(ItemType.BTable);
        ClearItem(ItemType.BTableM);
        ClearItem(ItemType.BTableS);
        ClearItem(ItemType.BStair);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Axe);
        ClearItem(ItemType.Knife);
        ClearItem(ItemType.Bow);
        ClearItem(ItemType.Sword);
        ClearItem(ItemType.Arrow);
        ClearItem(ItemType.FishingPole);
        ClearItem(ItemType.BBed);
        ClearItem(ItemType.BBox);
        ClearItem(ItemType.BRoof);
        ClearItem(ItemType.BTableW);
        ClearItem(ItemType.BTableA);
        ClearItem(ItemType.BTableB);
        ClearItem(ItemType.BTorch);
        ClearItem(ItemType.BMetalTrap);

        PlayerPrefs.SetString("tutor", "true");
        Debug.Log("DELETOOL");
        PlayerPrefs.SetInt("t", 1);
        reloadPending = true;
    }
    /// <summary>
    /// Restarts the mission but keeps CurrLvl, scores, playerXP, playerLVL and the Mapa keys.
    /// Positions, stations, castle progress, swimming state and the listed items are deleted.
    /// </summary>
    public void ReplayLevel()
    {
        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");
        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");
        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");
        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");
        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");
        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");
        PlayerPrefs.SetInt("ST1D", 0);
        PlayerPrefs.SetInt("ST2D", 0);
        PlayerPrefs.SetInt("ST3D", 0);
        PlayerPrefs.DeleteKey("Castle");
        PlayerPrefs.DeleteKey("Castle1");
        PlayerPrefs.DeleteKey("PS1X");
        PlayerPrefs.DeleteKey("PS1Y");
        PlayerPrefs.DeleteKey("PS1Z");
        PlayerPrefs.DeleteKey("PS2X");
        PlayerPrefs.DeleteKey("PS2Y");
        PlayerPrefs.DeleteKey("PS2Z");
        PlayerPrefs.DeleteKey("PS3X");
        PlayerPrefs.DeleteKey("PS3Y");
        PlayerPrefs.DeleteKey("PS3Z");
        PlayerPrefs.DeleteKey("inWater");

        ClearItem(ItemType.Wood);
        ClearItem(ItemType.Stone);
        ClearItem(ItemType.Iron);
        ClearItem(ItemType.Flower);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Campfire);
        ClearItem(ItemType.AnimalSkin);
        ClearItem(ItemType.Charcoal);
        ClearItem(ItemType.Flint);
        ClearItem(ItemType.Fiber);
        ClearItem(ItemType.CornSeed);
        ClearItem(ItemType.SunflowerSeed);
        ClearItem(ItemType.CarrotSeed);
        ClearItem(ItemType.Oil);
        ClearItem(ItemType.FirstAidAdd);
        ClearItem(ItemType.BWall);
        ClearItem(ItemType.BWallWD);
        ClearItem(ItemType.BWallWW);
        ClearItem(ItemType.BTable);
        ClearItem(ItemType.BTableM);
        ClearItem(ItemType.BTableS);
        ClearItem(ItemType.BStair);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Axe);
        ClearItem(ItemType.Knife);
        ClearItem(ItemType.Bow);
        ClearItem(ItemType.Sword);
        ClearItem(ItemType.Arrow);
        ClearItem(ItemType.FishingPole);
        ClearItem(ItemType.BBed);
        ClearItem(ItemType.BBox);
        ClearItem(ItemType.BRoof);
        ClearItem(ItemType.BTableW);
        ClearItem(ItemType.BTableA);
        ClearItem(ItemType.BTableB);
        ClearItem(ItemType.BTorch);
        ClearItem(ItemType.BMetalTrap);

        PlayerPrefs.SetString("tutor", "true");
        Debug.Log("DELETOOL");
        PlayerPrefs.SetInt("t", 1);
        reloadPending = true;
        Debug.Log("Currlvlv  " + CurrentLevel);
    }
    void ClearItem(ItemType it)
    {
        PlayerPrefs.DeleteKey("item" + ((int)it).ToString());
    }

    /// <summary>
    /// Seconds counted on unscaled time since reloadPending was set, so the reload also runs while
    /// paused.
    /// </summary>
    float reloadTimer = 0;
    bool reloadPending = false;
    public float timeScale = 1;
    public float detailLevel = 1;

    public float timeLeft = 5.0f;
    public float botSpawn = 8;
    /// <summary>
    /// Pausing freezes physics and scaled time through timeScale 0 and hides the joystick.
    /// Unpausing also hides the save text.
    /// </summary>
    public void SetPause(bool on)
    {
        if (on)
        {
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;
            HideJOY();
        }
        else
        {
            Time.timeScale = 1;
            playerData.gameState = GameState.Play;
            save.enabled = false;
            ShowJOY();
        }
    }

    /// <summary>
    /// Players and animals are toggled only while their health is above zero, so dead ones stay
    /// inactive. Every turret and helic component is toggled unconditionally.
    /// </summary>
    public void TurnEverythingOn(bool on)
    {
        var players = GameObject.FindGameObjectsWithTag("Player");
        foreach (var player in players)
        {
            if (player.GetComponent<Player>().health > 0)
            {
                player.GetComponent<Player>().SetActive(on);
            }
        }
        var animals = GameObject.FindGameObjectsWithTag("Animal");
        foreach (var a in animals)
        {
            if (a.GetComponent<AnimalBotController>().healthCurrent > 0)
            {
                a.GetComponent<AnimalBotController>().SetActive(on);
            }
        }
        var turr = FindObjectsOfType<fireturrel>();
        foreach (var t in turr)
        {
            t.isActive = on;
        }
        var rturr = FindObjectsOfType<rotateTurrel>();
        foreach (var t in rturr)
        {
            t.isActive = on;
        }
        var lfire = FindObjectsOfType<helicfire>();
        foreach (var t in lfire)
        {
            t.isActive = on;
        }
        var lmove = FindObjectsOfType<helicmove>();
        foreach (var t in lmove)
        {
            t.isActive = on;
        }
    }

    private bool doMakeBots;

    /// <summary>
    /// True only while doMakeBots is set and fewer than botMax bots exist.
    /// </summary>
    public bool CanMakeBot()
    {
        return (doMakeBots && botNum < botMax);
    }
    /// <summary>
    /// Updates the player stats on the fixed physics step. The P key adds 1,000,000 to scores.
    /// </summary>
    private void FixedUpdate()
    {
        playerData.UpdateStats();

        if (Input.GetKeyDown(KeyCode.P))
        {
            scores += 1000000;
        }
    }

    /// <summary>
    /// Map keys are 1-based: "Mapa1" hides PMapa[0].
    /// </summary>
    private void LoadPartsOfMap()
    {
        for (var i = 0; i < PMapa.Length; i++)
        {
            if (PlayerPrefs.HasKey("Mapa" + (i + 1).ToString()))
            {
                PMapa[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Gives and equips Fists before LoadAllItems runs, then reads the level, XP and score, using 1
    /// as the default level.
    /// </summary>
    private void LoadStartingLoots()
    {
        LootTheItem(ItemType.Fists);
        Equip(ItemType.Fists);
        CurrentLevel = !PlayerPrefs.HasKey("CurrLvl") ? 0 : PlayerPrefs.GetInt("CurrLvl");
        playerXP = !PlayerPrefs.HasKey("playerXP") ? 0 : PlayerPrefs.GetInt("playerXP");
        playerLVL = !PlayerPrefs.HasKey("playerLVL") ? 1 : PlayerPrefs.GetInt("playerLVL");
        scores = !PlayerPrefs.HasKey("scores") ? 0 : PlayerPrefs.GetInt("scores");
    }

    /// <summary>
    /// The reload waits 0.7 unscaled seconds after reloadPending is set, then loads "game" and
    /// restores timeScale.
    /// </summary>
    void Update()
    {
        AgreessionControl();

        if (reloadPending)
        {
            reloadTimer += Time.unscaledDeltaTime;
            if (reloadTimer > 0.7f)
            {
                Application.LoadLevel("game");
                Time.timeScale = 1;
                reloadPending = false;
            }
        }
    }

    /// <summary>
    /// kCastle is the number of castle pieces added per successful CastleBuildings call; kPrefs is
    /// the running total, saved as "Castle1".
    /// </summary>
    int kCastle = 4;
    public GameObject[] castleNew;
    public GameObject castleOld;
    /// <summary>
    /// kozli entries 0 to 8 are hidden as the matching castle pieces appear.
    /// </summary>
    public GameObject[] kozli;
    public int kPrefs;
    public int kKoz;
}
