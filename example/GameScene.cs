// The game scene: the objects the game's scripts find by name or tag or have wired in their fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Scenes;

public partial class GameScene
{
    /// <summary>
    /// Build fills every field below and the Add...Scene methods read them afterwards, so a field
    /// must be set before any step that reads it.
    /// </summary>
    public GameController gc;
    public PlayerData pd;
    public ItemsSetup items;
    public GameObject player;
    public PlayerController pc;
    public WeaponController wc;
    /// <summary>
    /// World is set at the start of Build; canvas and playing are set in BuildHud, and inventory
    /// and boxPanel in BuildInventory.
    /// </summary>
    public Transform canvas, playing, inventory, boxPanel, world;
    public Camera camera;
    public DayNightSurvival dayNight;
    public GameObject water;
    /// <summary>
    /// BuildingPrefab fills this map, keyed by building type, and a later assignment for the same
    /// key replaces the entry; AddInventoryScene reads the Campfire entry, which works because
    /// BuildItems runs before it.
    /// </summary>
    public readonly Dictionary<ItemType, GameObject> prefabs = new Dictionary<ItemType, GameObject>();
    /// <summary>The scene built last.</summary>
    public static GameScene Current;

    /// <summary>
    /// The order of steps carries the wiring: water exists before BuildPlayer hands it to the
    /// underwater camera, gc and pd exist before BuildPlayer links them to the weapon controller,
    /// BuildHud needs the camera and the controllers, BuildItems needs wc.weapons, and dayNight
    /// exists before AddSurvivalScene hands it to TextDaySurvival.
    /// </summary>
    public void Build()
    {
        // Current is set first, so any code that reads GameScene.Current while the scene is being
        // built already sees this scene.
        Current = this;
        world = Obj("World").transform;
        Obj("EventSystem").AddComponent<EventSystem>();
        Obj("GBNHZshow").AddComponent<GBNHZshow>();
        Obj("GlobalFire", world);
        Obj("corals", world);
        // The four sounds are created at the scene root with no parent.
        foreach (string s in new[] { "sndDie", "sndCoin", "sndTrap", "sndHealthPack" }) Sound(s);
        GameObject ground = Obj("Ground", new Vector3(0, -0.5f, 0), world);
        // The ground is 400 by 400 with its centre at y = -0.5, so its top face lies at y = 0.
        Box(ground, new Vector3(400, 1, 400));
        water = Obj("WaterUp", new Vector3(0, -20, 0), world);
        water.layer = LayerMask.NameToLayer("Water");

        // PlayerData is passed in as a component type, so pd is fetched with GetComponent below
        // rather than added.
        GameObject gco = Obj("GameController", null, typeof(PlayerData));
        items = gco.AddComponent<ItemsSetup>();
        gc = gco.AddComponent<GameController>();
        pd = gco.GetComponent<PlayerData>();
        gc.buildsaver = gco.AddComponent<BuildSaver>();
        // Twenty empty build slots, each with ten item types, all the enum's default value, and
        // ten zero counts.
        gc.buildsaver.builds = Enumerable.Range(0, 20).Select(i => new Build { typeM = new ItemType[10], countM = new int[10] }).ToArray();
        gc.sndEat = Sound("sndEat", gco.transform);
        gc.sndFry = Sound("sndFry", gco.transform);
        gc.botMax = 5;
        gc.multiple = 3;

        // BuildPlayer must come first: BuildHud reads pc, wc, camera and the underwater camera,
        // BuildInventory reads canvas and playing, and BuildItems reads wc.weapons.
        BuildPlayer();
        BuildHud();
        BuildInventory();
        BuildItems();

        GameObject creator = Obj("Creator", null, typeof(MeshFilter), typeof(MeshRenderer));
        gc.creator = creator.AddComponent<Creator>();
        gc.creator.plrtr = player.transform;
        // The target is a child of the player 3 units ahead on its local z axis, so it moves with
        // the player.
        gc.creator.target = Obj("CreatorTarget", new Vector3(0, 0, 3), player.transform).transform;

        GameObject dn = Obj("DayNightSurvival");
        dayNight = dn.AddComponent<DayNightSurvival>();
        dayNight.sun = Add<Light>("Sun", dn.transform);
        dayNight.skybox = new Material((Shader)null) { name = "Skybox" };
        // The day label sits on the playing panel, so this runs after BuildHud, and it starts with
        // the text "1".
        dayNight.txt = Label("TextDay", playing, "1");
        gc.daynight = dayNight;

        // AddWorldScene comes last because it reads the inventory's item prefab and the lose and
        // win screens.
        AddInventoryScene();
        AddCraftingScene();
        AddBuildingScene();
        AddSurvivalScene();
        AddCombatScene();
        AddCreaturesScene();
        AddWorldScene();
    }

    /// <summary>
    /// A call to a void partial method compiles away when no part of the class implements it, so
    /// each Add...Scene is optional.
    /// </summary>
    partial void AddInventoryScene();
    partial void AddCraftingScene();
    partial void AddBuildingScene();
    partial void AddSurvivalScene();
    partial void AddCombatScene();
    partial void AddCreaturesScene();
    partial void AddWorldScene();

    void BuildPlayer()
    {
        // The player starts at (0, 1, 0) with a 1 by 2 by 1 box, so its bottom rests on the
        // ground's top face at y = 0.
        player = Obj("FPSController", new Vector3(0, 1, 0), null, typeof(Rigidbody));
        player.tag = "Player";
        // A kinematic Rigidbody is not moved by physics forces.
        player.GetComponent<Rigidbody>().isKinematic = true;
        Box(player, new Vector3(1, 2, 1));
        player.AddComponent<SwimmingController>();
        player.AddComponent<FPS_nearDoor>();
        player.AddComponent<Player>();
        pc = player.AddComponent<PlayerController>();
        pc.getHitSound = Sound("sndHit", player.transform);
        wc = player.AddComponent<WeaponController>();
        wc.gameController = gc;
        gc.playerController = pc;
        gc.weaponController = wc;
        // The controllers are linked in both directions here, because the HUD and the weapons are
        // built later and reach the game through these fields.
        pd.wc = wc;

        GameObject cam = Obj("FirstPersonCharacter", new Vector3(0, 1.6f, 0), player.transform, typeof(AudioSource));
        // The MainCamera tag is what Camera.main looks for; this camera sits 1.6 above the
        // player's origin, at world y = 2.6.
        cam.tag = "MainCamera";
        camera = cam.AddComponent<Camera>();
        pd.underwaterCamera = cam.AddComponent<UnderwaterCamera>();
        // WaterUp is the object Build created before calling this method.
        pd.underwaterCamera.WaterUp = water;
        pd.underwaterCamera.WaterDown = Obj("WaterDown", world);
        pd.underwaterCamera.seagull = Sound("seagull", world);
        pd.underwaterCamera.waterBreeze = new[] { Sound("waterBreeze", world) };
        cam.AddComponent<PlayIntro>();
        cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();

        wc.arm = Obj("Arm", cam.transform).transform;
        // The arm and the rotator are the same transform.
        wc.armRotator = wc.arm;
        GameObject melee = Obj("MeleeTrigger", new Vector3(0, 1.6f, 0.5f), player.transform);
        wc.meleeTrigger = Box(melee, Vector3.one, true);
        // The melee box sits at eye height, 0.5 ahead of the player, and starts disabled.
        wc.meleeTrigger.enabled = false;
        melee.AddComponent<WeaponTrigger>().weaponController = wc;

        var weapons = new List<Weapon>();
        // Each call makes a weapon child of the arm named "w" plus its index, so the thirteen
        // weapons below are w0 to w12; melee weapons reach 2 units and every other kind reaches
        // 100.
        Weapon W(ItemType type, WeaponType kind, int damage, int magSize = 0)
        {
            Weapon w = Obj("w" + weapons.Count, wc.arm, typeof(AudioSource)).AddComponent<Weapon>();
            w.itemType = type; w.weaponType = kind; w.damage = damage; w.weaponName = type.ToString();
            w.bulletsMagSize = magSize; w.shootDelay = 0.3f; w.rechargeDelay = 1; w.swingTime = 0.5f;
            w.attackDistance = kind == WeaponType.Melee ? 2 : 100;
            w.weaponObject = Obj(type + "Model", w.transform);
            w.playerRbody = player.GetComponent<Rigidbody>();
            weapons.Add(w);
            return w;
        }
        // The call order sets each weapon's index in wc.weapons and the order of the weapon items
        // in BuildItems.
        W(ItemType.Fists, WeaponType.Melee, 10);
        W(ItemType.Knife, WeaponType.Melee, 20);
        W(ItemType.Axe, WeaponType.Melee, 30);
        // The pistol's magazine holds 12 and the rifle's 30; the bow and the dynamite each hold 1.
        W(ItemType.Pistol, WeaponType.Gun, 30, 12);
        W(ItemType.Rifle, WeaponType.Gun, 50, 30);
        Weapon bow = W(ItemType.Bow, WeaponType.Bow, 40, 1);
        bow.arrowPlace = Obj("ArrowPlace", bow.transform).transform;
        Weapon rod = W(ItemType.FishingPole, WeaponType.FishingRod, 0);
        // The rod's tip sits 3 units ahead of the rod, and its box is the rod's tipCollider.
        rod.fishing = Obj("Tip", new Vector3(0, 0, 3), rod.transform).AddComponent<Fishing>();
        rod.fishing.tipCollider = Box(rod.fishing.gameObject, Vector3.one, true);
        rod.fishing.fishingRodWeapon = rod;
        W(ItemType.Dynamite, WeaponType.Grenade, 100, 1);
        W(ItemType.Machete, WeaponType.Melee, 25);
        W(ItemType.Sword, WeaponType.Melee, 35);
        W(ItemType.PickAxe, WeaponType.Melee, 25);
        W(ItemType.Club, WeaponType.Melee, 20);
        W(ItemType.Spear, WeaponType.Melee, 30);
        wc.weapons = weapons.ToArray();
        // The chained assignment sets all five maxima to 100.
        pd.healthMax = pd.energyMax = pd.fulnessMax = pd.oxygenMax = pd.waterMax = 100;
    }

    void BuildHud()
    {
        canvas = Canvas("Canvas").transform;
        playing = Panel("PlayingPanel", canvas).transform;
        // The same playing panel object is stored in three fields: gc.plaingpanel, wc.playingPanel
        // and gc.ScreenGameGUI.
        gc.plaingpanel = playing.gameObject;
        wc.playingPanel = gc.plaingpanel;
        gc.ScreenGameGUI = playing.gameObject;
        pd.barHealth = Bar("BarHealth", playing);
        pd.barEnergy = Bar("BarEnergy", playing);
        pd.barFulness = Bar("BarFulness", playing);
        pd.barWater = Bar("BarWater", playing);
        pd.barOxygen = Bar("BarOxygen", playing);
        pd.goBarOxygen = pd.barOxygen.gameObject;
        // The oxygen bar is the only object the underwater camera is given in barOxygenObjects;
        // AddSurvivalScene hides it at the start.
        pd.underwaterCamera.barOxygenObjects = new[] { pd.goBarOxygen };
        pd.barHPobj = Bar("BarHPobj", playing, false);
        pd.barHPobj.obj = true;
        pd.WeaponStats = Label("WeaponStats", playing);
        pd.redEffectAnimator = Panel("RedEffect", canvas).AddComponent<Animator>();
        // Seven labels, wtxt1 to wtxt7, so array index 0 holds wtxt1.
        pc.wtxt = Enumerable.Range(1, 7).Select(i => Label("wtxt" + i, playing)).ToArray();
        Label("Scores", playing).gameObject.AddComponent<ScoresText>();
        Label("Level", playing).gameObject.AddComponent<TextLevel>();
        Label("XP", playing).gameObject.AddComponent<TextXP>().ind = Img("XPBar", playing);

        GameObject joy = Panel("Joystick", canvas);
        // A Canvas component on a panel inside the canvas makes the joystick a nested canvas.
        joy.AddComponent<Canvas>();
        gc.joystickImage = Img("JoystickBack", joy.transform);
        Img("JoystickKnob", joy.transform);
        gc.joy = joy;

        Btn("BtnInventory", playing, OpenInventory);
        gc.btnLoot = Btn("BtnLoot", playing, gc.LootTheItem, false).gameObject;
        // The lambda reads gc.creator when the button is clicked, so it works even though Build
        // attaches the Creator after BuildHud has run.
        gc.btnCreator = Btn("BtnCreator", playing, () => gc.creator.CreateObj()).gameObject;
        GameObject slider = Panel("RotationSlider", playing);
        Slider sl = slider.AddComponent<Slider>();
        // The slider's minimum stays at its default of 0, so it spans 0 to 360.
        sl.maxValue = 360;
        gc.Slider = slider;
        gc.btnSleep = Btn("BtnSleep", playing, gc.BtnSleep, false).gameObject;
        gc.btnStation = Btn("BtnStation", playing, null, false).gameObject;
        gc.CookButton = Btn("BtnCook", playing, gc.Cook, false).gameObject;
        Btn("BtnFire", playing).gameObject.AddComponent<FireButton>().wc = wc;
        // The save bar is shown first, then the items are saved and then the builds.
        Btn("BtnSave", playing, () => { gc.savebar.gameObject.SetActive(true); gc.SaveAllItems(); gc.buildsaver.SaveAllBuilds(); });

        gc.lootJournal = Panel("LootJournal", canvas).AddComponent<LootJournal>();
        Label("Text", gc.lootJournal.transform);
        gc.savebar = Bar("SaveBar", canvas, false);
        gc.save = Label("SaveText", canvas, "Saved");
        gc.save.enabled = false;
        gc.textSleeping = Label("TextSleeping", canvas, "Sleeping...").gameObject;
        gc.textSleeping.SetActive(false);
        gc.faderBlack1 = Img("FaderBlack1", canvas);
        gc.faderBlack2 = Img("FaderBlack2", canvas);
        // Both faders start as fully transparent black.
        gc.faderBlack1.color = gc.faderBlack2.color = new Color(0, 0, 0, 0);

        Transform lose = Panel("ScreenLose", canvas, false).transform;
        gc.ScreenLose = lose.gameObject;
        gc.textToNewLife = Label("TextToNewLife", lose);
        Btn("BtnNewLife", lose, gc.NewLife);
        Btn("BtnReplay", lose, gc.Replay);
        Btn("BtnMenu", lose, gc.LoadMenu);
        gc.ScreenWin = Panel("ScreenWin", canvas, false);
        gc.tutor = Label("Tutor", canvas, "Tutorial").gameObject;
        gc.tutor.SetActive(false);
        // Closing the tutorial also ends the pause.
        Btn("BtnCloseTutor", gc.tutor.transform, () => { gc.tutor.SetActive(false); gc.SetPause(false); });
        gc.NextMission = Panel("NextMission", canvas, false);
        Btn("BtnNextMission", gc.NextMission.transform, gc.LoadNextMission);
        gc.DayMessage = Panel("DayMessage", canvas, false);
        gc.DynamiteMessage = Panel("DynamiteMessage", canvas, false);
        gc.NonDynamiteMessage = Panel("NonDynamiteMessage", canvas, false);

        Transform intro = Panel("Intro", canvas, false).transform;
        gc.intro = intro.gameObject;
        IntroAndSkip skip = intro.gameObject.AddComponent<IntroAndSkip>();
        skip.animator = intro.gameObject.AddComponent<Animator>();
        // With no trigger, AnimationEventAt calls the skip component's SetStart by name 2 seconds
        // after Start.
        intro.gameObject.AddComponent<AnimationEventAt>().Set(skip, "SetStart", 2);
        skip.gameController = gc;
        skip.playIntro = camera.GetComponent<PlayIntro>();
        skip.objectsToSkip = Enumerable.Range(1, 3).Select(i => Label("IntroWindow" + i, intro, "Intro " + i + "/3").gameObject).ToArray();
        // The windows read "Intro 1/3" to "Intro 3/3"; all but the first start hidden.
        foreach (GameObject w in skip.objectsToSkip.Skip(1)) w.SetActive(false);
        Btn("BtnSkip", intro, skip.SkipCurrentWindow);
    }

    /// <summary>
    /// Hides the playing panel, shows the inventory panel and pauses the game through gc.
    /// </summary>
    public void OpenInventory()
    {
        gc.plaingpanel.SetActive(false);
        gc.inventorypanel.SetActive(true);
        gc.SetPause(true);
    }

    /// <summary>
    /// Needs canvas and playing from BuildHud, and wc from BuildPlayer.
    /// </summary>
    void BuildInventory()
    {
        inventory = Panel("InventoryPanel", canvas).transform;
        gc.inventorypanel = inventory.gameObject;
        wc.inventoryPanel = gc.inventorypanel;
        // One item prefab is shared by the backpack, the box's items and the backpack box;
        // AddWorldScene later adds a name label to this same prefab.
        GameObject itemPrefab = Engine.Prefab(() =>
        {
            GameObject g = Panel("InventoryItem", null);
            g.AddComponent<Image>();
            g.AddComponent<CanvasGroup>();
            Img("Icon", g.transform);
            Label("Count", g.transform);
            g.AddComponent<Button>();
            g.AddComponent<InventoryItem>();
            return g;
        });
        InventoryBackpack backpack = Panel("Backpack", inventory).AddComponent<InventoryBackpack>();
        backpack.gameObject.AddComponent<GridLayoutGroup>();
        backpack.itemPrefab = itemPrefab;
        // The hot panel hangs on the playing panel rather than the inventory panel, so it stays on
        // screen while playing.
        Panel("HotPanel", playing).AddComponent<InventoryHotPanel>().gameObject.AddComponent<GridLayoutGroup>();
        Panel("Equipped", inventory).AddComponent<InventoryEquipped>();
        Btn("BtnCloseInventory", inventory, wc.CloseInventory);

        GameObject recipeItem = Engine.Prefab(() =>
        {
            GameObject g = Panel("RecipeItem", null);
            g.AddComponent<Image>();
            g.AddComponent<Button>();
            Label("Text", g.transform);
            g.AddComponent<RecipeItem>();
            return g;
        });
        RecipesWindow recipes = Panel("RecipesWindow", inventory).AddComponent<RecipesWindow>();
        recipes.recipeItemPrefab = recipeItem;
        recipes.recipesGridTrf = Panel("RecipesGrid", recipes.transform).transform;
        recipes.ActiveSprite = Blank("recipeActive");
        recipes.inActiveSprite = Blank("recipeInactive");
        recipes.pdata = pd;
        RecipeDetails details = Panel("RecipeDetails", inventory).AddComponent<RecipeDetails>();
        details.icon = Img("Icon", details.transform);
        details.Recname = Label("Name", details.transform);
        IngredientRows(details.transform);
        Btn("BtnCraft", details.transform, details.Craft);

        boxPanel = Panel("BoxPanel", canvas, false).transform;
        gc.boxpanel = boxPanel.gameObject;
        wc.BoxPanel = gc.boxpanel;
        wc.BaseBuilderPanel = Panel("BaseBuilderPanel", canvas, false);
        Box_pack box = Panel("BoxItems", boxPanel).AddComponent<Box_pack>();
        box.gameObject.AddComponent<GridLayoutGroup>();
        box.itemPrefab = itemPrefab;
        InventoryBackpackBox backBox = Panel("BackpackBox", boxPanel).AddComponent<InventoryBackpackBox>();
        backBox.gameObject.AddComponent<GridLayoutGroup>();
        backBox.itemPrefab = itemPrefab;
        // gc.poot2backpack runs before the box closes.
        Btn("BtnCloseBox", boxPanel, () => { gc.poot2backpack(); wc.CloseInventory(); });
    }

    /// <summary>A recipe's ingredient rows: a frame, its "Image" and its text, four of them.</summary>
    static void IngredientRows(Transform details)
    {
        // Four ingredient rows; each recipe in Recipes has at most two ingredients.
        for (int i = 0; i < 4; i++)
        {
            Image row = Img("Ingredient" + i, details);
            Img("Image", row.transform);
            Label("Text", row.transform);
            row.gameObject.AddComponent<IngredientItem>();
        }
    }

    /// <summary>Item table: type, class, using type, bullet type; names as InventoryItemNameRes shows them where it does.</summary>
    void BuildItems()
    {
        // These names override the generated ones, so Club shows as "Stone Axe" and Bottle as
        // "Water", the same name the Water item gets.
        var names = new Dictionary<ItemType, string>
        {
            [ItemType.Fists] = "Fists", [ItemType.AnimalSkin] = "Animal Skin", [ItemType.PickAxe] = "Pick Axe", [ItemType.Club] = "Stone Axe",
            [ItemType.FishingPole] = "Fishing Pole", [ItemType.SunflowerSeed] = "Sunflower", [ItemType.CornSeed] = "Corn",
            [ItemType.CarrotSeed] = "Carrot", [ItemType.Bottle] = "Water",
        };
        var weapons = new List<ItemStats>();
        var foods = new List<FoodStats>();
        var others = new List<ItemStats>();
        // Food items become FoodStats and every other item a plain ItemStats, and each is sorted
        // into the weapon, food or other list by its class; the bullet type defaults to Fists.
        ItemStats Item(ItemType type, ItemClass cls, ItemUsingType use, ItemType bullet = ItemType.Fists)
        {
            ItemStats s = cls == ItemClass.Food ? new FoodStats() : new ItemStats();
            s.type = type; s.itemClass = cls; s.usingType = use; s.bullettype = bullet;
            // Without an entry in names, the regex puts a space wherever a lowercase letter meets
            // an uppercase one: HealthPack becomes "Health Pack" and BWallWW becomes "BWall WW".
            s.itemName = names.TryGetValue(type, out string n) ? n : Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
            s.inventoryItemSprite = Blank(type.ToString());
            s.messageAfterLoot = s.messageAfterUse = "";
            if (s is FoodStats f) foods.Add(f); else (cls == ItemClass.Weapon ? weapons : others).Add(s);
            return s;
        }
        // The weapon items follow wc.weapons, so BuildPlayer must run first; only the pistol,
        // rifle and bow get a bullet other than Fists.
        foreach (Weapon w in wc.weapons)
            Item(w.itemType, ItemClass.Weapon, ItemUsingType.Equip, w.itemType == ItemType.Pistol ? ItemType.PostolBullet
                : w.itemType == ItemType.Rifle ? ItemType.RifleBullet : w.itemType == ItemType.Bow ? ItemType.Arrow : ItemType.Fists);
        void Food(ItemType t, int health, int energy, int fulness, int oxygen, int water)
        {
            // The cast holds because Item creates a FoodStats whenever the class is
            // ItemClass.Food.
            var f = (FoodStats)Item(t, ItemClass.Food, ItemUsingType.Eat);
            f.healingAmount = health; f.energyAmount = energy; f.fulnessAmount = fulness; f.oxygenAmount = oxygen; f.waterAmount = water;
        }
        // The arguments are health, energy, fulness, oxygen and water; no food here sets oxygen,
        // and raw meat costs 5 health.
        Food(ItemType.Coconut, 0, 5, 10, 0, 15);
        Food(ItemType.Banana, 0, 5, 15, 0, 5);
        Food(ItemType.Berries, 0, 2, 10, 0, 5);
        Food(ItemType.Potatoes, 0, 5, 20, 0, 0);
        Food(ItemType.HealthPack, 50, 0, 0, 0, 0);
        Food(ItemType.FirstAidAdd, 30, 0, 0, 0, 0);
        Food(ItemType.Fish, 0, 5, 15, 0, 0);
        Food(ItemType.Meat, -5, 0, 10, 0, 0);
        Food(ItemType.FriedMeat, 5, 10, 35, 0, 0);
        Food(ItemType.Carrot, 0, 5, 10, 0, 5);
        Food(ItemType.Water, 0, 0, 0, 0, 40);
        Food(ItemType.Bottle, 0, 0, 0, 0, 40);
        foreach (ItemType t in new[] { ItemType.Wood, ItemType.Stone, ItemType.Iron, ItemType.Flower, ItemType.Stick, ItemType.AnimalSkin,
            ItemType.Charcoal, ItemType.Flint, ItemType.Fiber, ItemType.Cloth, ItemType.Leather, ItemType.Rope, ItemType.CornSeed,
            ItemType.SunflowerSeed, ItemType.CarrotSeed, ItemType.Oil, ItemType.PostolBullet, ItemType.RifleBullet, ItemType.Arrow,
            ItemType.GunPowder, ItemType.FlintPowder, ItemType.WallSection, ItemType.Map })
            Item(t, ItemClass.Others, ItemUsingType.Poot);
        foreach (ItemType t in new[] { ItemType.Campfire, ItemType.BFloor, ItemType.BWall, ItemType.BWallWW, ItemType.BWallWD, ItemType.BTable,
            ItemType.BTableM, ItemType.BTableS, ItemType.BStair, ItemType.BBox, ItemType.BBed, ItemType.BRoof, ItemType.BTorch,
            ItemType.BTableW, ItemType.BTableA, ItemType.BTableB, ItemType.BMetalTrap,
            ItemType.U_SmallRoom, ItemType.U_BigRoom, ItemType.U_Corridor_I, ItemType.U_Corridor_X })
            Item(t, ItemClass.Others, ItemUsingType.Use).prefab = BuildingPrefab(t);
        items.weapons = weapons.ToArray();
        items.foods = foods.ToArray();
        items.others = others.ToArray();
        // Recipes is an iterator, so ToArray builds its twenty recipes once, here.
        items.recipes = Recipes().ToArray();
    }

    /// <summary>A building as a prefab: a box with the prefabmesh the Creator previews it by.</summary>
    GameObject BuildingPrefab(ItemType type)
    {
        // The building is a 2 by 2 by 2 box; its prefabmesh holds the MeshFilter that carries the
        // mesh named after the type.
        GameObject p = Engine.Prefab(() =>
        {
            GameObject g = Obj(type.ToString(), null, typeof(MeshFilter), typeof(MeshRenderer));
            g.GetComponent<MeshFilter>().mesh = new Mesh { name = type + "Mesh" };
            g.AddComponent<prefabmesh>().mesh = g.GetComponent<MeshFilter>();
            Box(g, new Vector3(2, 2, 2));
            if (type == ItemType.BBox)
            {
                // A BBox is also lootable: tagged "Loot", not finite, not destroyed and owned,
                // with nothing to loot at the start.
                g.tag = "Loot";
                LootItem loot = g.AddComponent<LootItem>();
                loot.doDestroyObject = false;
                loot.isFinite = false;
                loot.own = true;
                loot.whatToLoot = new CraftingIngredient[0];
            }
            return g;
        });
        // Recording the prefab here is what lets AddInventoryScene add a CookingSpot to the
        // Campfire prefab.
        prefabs[type] = p;
        return p;
    }

    /// <summary>
    /// Turns each (type, count) pair into a CraftingIngredient, keeping their order, and wraps them
    /// with the list and result.
    /// </summary>
    static CraftingRecipe R(RecipeList list, ItemType result, params (ItemType, int)[] ingredients)
    {
        return new CraftingRecipe { recList = list, result = result, ingredients = ingredients.Select(i => new CraftingIngredient { type = i.Item1, count = i.Item2 }).ToArray() };
    }

    /// <summary>The recipes, by recipe list.</summary>
    static IEnumerable<CraftingRecipe> Recipes()
    {
        // Recipes are grouped by recipe list; each yields its result from the listed ingredients.
        yield return R(RecipeList.Main, ItemType.Campfire, (ItemType.Wood, 3), (ItemType.Stone, 2));
        yield return R(RecipeList.Main, ItemType.Club, (ItemType.Wood, 1), (ItemType.Stone, 2));
        yield return R(RecipeList.Main, ItemType.Rope, (ItemType.Fiber, 3));
        yield return R(RecipeList.Weapons, ItemType.Knife, (ItemType.Iron, 1), (ItemType.Wood, 1));
        yield return R(RecipeList.Weapons, ItemType.Axe, (ItemType.Iron, 2), (ItemType.Wood, 2));
        yield return R(RecipeList.Weapons, ItemType.Bow, (ItemType.Wood, 2), (ItemType.Rope, 1));
        yield return R(RecipeList.Weapons, ItemType.Arrow, (ItemType.Wood, 1), (ItemType.Flint, 1));
        yield return R(RecipeList.Weapons, ItemType.FishingPole, (ItemType.Wood, 2), (ItemType.Fiber, 2));
        yield return R(RecipeList.Foods, ItemType.FriedMeat, (ItemType.Meat, 1), (ItemType.Charcoal, 1));
        yield return R(RecipeList.Chemistry, ItemType.GunPowder, (ItemType.Charcoal, 2), (ItemType.Flint, 1));
        yield return R(RecipeList.Chemistry, ItemType.PostolBullet, (ItemType.GunPowder, 1), (ItemType.Iron, 1));
        yield return R(RecipeList.Chemistry, ItemType.Dynamite, (ItemType.GunPowder, 3), (ItemType.Fiber, 1));
        yield return R(RecipeList.Buildings, ItemType.BWall, (ItemType.Wood, 4));
        yield return R(RecipeList.Buildings, ItemType.BFloor, (ItemType.Wood, 4));
        yield return R(RecipeList.Buildings, ItemType.BBox, (ItemType.Wood, 5), (ItemType.Iron, 1));
        yield return R(RecipeList.Furniture, ItemType.BBed, (ItemType.Wood, 3), (ItemType.AnimalSkin, 2));
        yield return R(RecipeList.Furniture, ItemType.BTable, (ItemType.Wood, 3));
        yield return R(RecipeList.UnderwaterWeapons, ItemType.Machete, (ItemType.Iron, 2), (ItemType.Wood, 1));
        yield return R(RecipeList.UnderwaterBuildings, ItemType.U_SmallRoom, (ItemType.Iron, 4), (ItemType.Stone, 2));
        yield return R(RecipeList.UnderwaterBuildings, ItemType.U_Corridor_I, (ItemType.Iron, 2));
    }
}

/// <summary>Stands in for an animation's event: calls the method on the target when the clip would reach it.
/// With a trigger, the clip plays each time the object's Animator trigger is set (its event ends the latest play).</summary>
public class AnimationEventAt : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public float time;
    public string trigger;
    /// <summary>
    /// An empty trigger makes it fire once, time seconds after Start; any other string makes it
    /// wait on that Animator bool.
    /// </summary>
    public void Set(MonoBehaviour target, string method, float time, string trigger = "") { this.target = target; this.method = method; this.time = time; this.trigger = trigger; }
    /// <summary>
    /// Invoke finds the private Fire method by its name, so renaming Fire silently breaks this
    /// call.
    /// </summary>
    void Start() { if (trigger == "") Invoke("Fire", time); }
    float left;
    void Update()
    {
        // Update only runs the trigger countdown; with no trigger, Invoke in Start handles the
        // timing.
        if (trigger == "") return;
        Animator animator = GetComponent<Animator>();
        // Seeing the bool set clears it and restarts the countdown, so a set during a countdown
        // restarts it. With time 2, Fire runs on the first frame where the frame times add up to
        // 2, and left ends at or below 0, so it does not fire again.
        if (animator.GetBool(trigger)) { animator.SetBool(trigger, false); left = time; }
        else if (left > 0 && (left -= Time.deltaTime) <= 0) Fire();
    }
    /// <summary>
    /// SendMessage calls the named method on the target's GameObject, and by default it logs an
    /// error if nothing there has that method.
    /// </summary>
    void Fire() { target.SendMessage(method); }
}

/// <summary>The fire button: held down it fires, released it stops (WeaponController.SetFire).</summary>
public class FireButton : MonoBehaviour
{
    public WeaponController wc;
    /// <summary>
    /// Press and Release only pass true and false on to wc.SetFire.
    /// </summary>
    public void Press() { wc.SetFire(true); }
    public void Release() { wc.SetFire(false); }
}
