// The world and interface helpers of the scenes: links and ads, menu helpers, the map, world tools and debug helpers.
using System.Linq;
using Assets.Scripts.TELVAFEN;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public partial class GameScene
{
    /// <summary>
    /// Runs last in Build, so the inventory, box panel, playing panel, lose and win screens and the
    /// player it reads are already in place; a lookup such as inventory.Find("Backpack") depends on
    /// BuildInventory having run.
    /// </summary>
    partial void AddWorldScene()
    {
        // Rewarded coins, shown while the inventory or a box is open; the channel and policy links on the end screens.
        Button reward = Btn("BtnReward", canvas);
        reward.gameObject.AddComponent<GBNHZbtnReward>().rewardType = 1;
        // AddComponent returns the new ShopReward, so its AddMoney method becomes the click
        // listener of the same button it was added to.
        reward.onClick.AddListener(reward.gameObject.AddComponent<ShopReward>().AddMoney);
        // Obj with only a name creates the object at the scene root, outside World.
        MivoNor.ShowHide showHide = Obj("ShowHide").AddComponent<MivoNor.ShowHide>();
        showHide.menu = new[] { inventory.gameObject, boxPanel.gameObject };
        showHide.btn1 = reward.gameObject;
        Button channel = Btn("BtnChannel", canvas);
        channel.onClick.AddListener(channel.gameObject.AddComponent<YoutubeButton>().Click_YoutubeButton);
        Button policy = Btn("BtnPolicy", canvas);
        policy.onClick.AddListener(policy.gameObject.AddComponent<BtnPrivacyPolicy>().OpenPolicy);
        ShowHideUrls urls = Obj("ShowHideUrls").AddComponent<ShowHideUrls>();
        // The lose and win screens come from BuildHud, which creates both before this method runs.
        urls.menu = new[] { gc.ScreenLose, gc.ScreenWin };
        urls.btn1 = channel.gameObject;
        urls.btn2 = policy.gameObject;
        camera.gameObject.AddComponent<CamSwipe>();

        // Inventory items show their names.
        GameObject itemPrefab = inventory.Find("Backpack").GetComponent<InventoryBackpack>().itemPrefab;
        // Engine.Prefab hands back what its lambda returns, here the InventoryItemNameRes on the
        // new "Name" label, so .inv is set on that label; the item prefab already carries
        // InventoryItem from BuildInventory, so GetComponent finds it.
        Engine.Prefab(() => Label("Name", itemPrefab.transform).gameObject.AddComponent<InventoryItemNameRes>()).inv = itemPrefab.GetComponent<InventoryItem>();

        // The map: the player's marker and the station's markers.
        Transform map = Panel("Map", playing).transform;
        // The marker panel gets MapaPosition, whose pltr field follows the player's transform.
        Add<MapaPosition>("PlayerMarker", map).pltr = player.transform;
        Obj("station", new Vector3(60, 0, -40), world);
        // The StationMarker panel's StationPoint gets the second panel's transform as trs; both
        // panels sit under the map.
        Add<StationPoint>("StationMarker", map).trs = Panel("StationMarker2", map).transform;

        // World tools.
        GameObject optimizer = Obj("Optimizer", player.transform);
        // The optimizer is parented to the player; a zero local position puts it exactly at the
        // player's origin.
        optimizer.transform.localPosition = Vector3.zero;
        agOptimizer ag = optimizer.AddComponent<agOptimizer>();
        // The tag must match the tag given to the bushes below, or they will not be among the
        // objects tagged "Bush".
        ag.ttag = "Bush"; ag.dist = 2500; ag.steps = 2;
        Vector3[] bushes = { new Vector3(20, 0, 0), new Vector3(-30, 0, 30), new Vector3(150, 0, 0), new Vector3(0, 0, -150) };
        // From the origin these bushes lie about 20, 42, 150 and 150 units away.
        for (int i = 0; i < bushes.Length; i++) Obj("Bush" + i, bushes[i], world).tag = "Bush";

        Terrain terrain = Add<Terrain>("Terrain", world);
        // The terrain is 64 by 64 units across and 32 high; heights given to SetHeights run from 0
        // to 1 and are scaled by that height.
        terrain.terrainData = new TerrainData { size = new Vector3(64, 32, 64), alphamapResolution = 16 };
        var heights = new float[33, 33];
        // Rows are y and columns x: columns 0 to 7 stay at 0, then each column rises by 1/7, so
        // column 11 is 3/7, about 13.7 units, and columns 15 and up are capped at 1 by Mathf.Min.
        for (int y = 0; y < 33; y++)
            for (int x = 8; x < 33; x++) heights[y, x] = Mathf.Min(1f, (x - 8) / 7f);
        terrain.terrainData.SetHeights(0, 0, heights);

        GameObject jungle = Obj("Jungle", new Vector3(120, 1, 120), world, typeof(AudioSource));
        Box(jungle, new Vector3(10, 4, 10), true);
        jungle.GetComponent<AudioSource>().playOnAwake = false;
        // 44100 samples at 44100 Hz on one channel make a one-second clip; no sample data is
        // written into it.
        jungle.AddComponent<ChaoticSoundSource>().audioClip = AudioClip.Create("jungle", 44100, 1, 44100, false);
        RandomSound birds = Obj("Birds", new Vector3(-20, 5, 20), world).AddComponent<RandomSound>();
        birds.snd = birds.gameObject.AddComponent<AudioSource>();
        // Three one-second clips, named bird0 to bird2.
        birds.sounds = Enumerable.Range(0, 3).Select(i => AudioClip.Create("bird" + i, 44100, 1, 44100, false)).ToArray();

        GameObject activator = Obj("DoorActivator", new Vector3(80, 1, 80), world);
        Box(activator, new Vector3(2, 2, 2), true);
        // The gate the activator is given as its Door stands 4 units beyond it on the z axis.
        activator.AddComponent<DoorActivator>().Door = Obj("Gate", new Vector3(80, 1, 84), world);
        GameObject leaf = Obj("DoorLeaf", new Vector3(84, 1, 80), world);
        leaf.tag = "door";
        // The door leaf gets its box without the extra true argument that the other boxes in this
        // method pass.
        Box(leaf, new Vector3(1, 2, 0.2f));
        GameObject portalPad = Obj("Portal", new Vector3(-120, 0, -120), world);
        Box(portalPad, new Vector3(4, 0.5f, 4), true);
        portalPad.AddComponent<portal>();

        // This file does not import System, so Object here is UnityEngine.Object; the array holds
        // the one Seagulls prefab.
        Obj("InitScene").AddComponent<InitScene>().prefabs = new Object[] { Engine.Prefab(() => Obj("Seagulls")) };
        Obj("DeadFish", new Vector3(5, 0, 5), world).AddComponent<FishItem>();
        WaterLoot box = Obj("WaterBox", new Vector3(-60, 0, 60), world).AddComponent<WaterLoot>();
        box.isRandomBox = true;
        Box(box.gameObject, Vector3.one, true);
        WaterLoot barrel = Obj("WaterBarrel", new Vector3(-64, 0, 60), world).AddComponent<WaterLoot>();
        // The barrel is not finite and holds two loots; unlike the box, it gets no collider here.
        barrel.isFinite = false;
        barrel.lootsCount = 2;

        GameObject ragdoll = Obj("Ragdoll", new Vector3(30, 0, -30), world);
        ragdoll.AddComponent<MaterialChanger>().meshObj = Add<SkinnedMeshRenderer>("Body", ragdoll.transform);
        // The (Shader)null cast chooses the Material constructor that takes a Shader; a bare null
        // would be ambiguous with the one that takes a Material.
        ragdoll.GetComponent<MaterialChanger>().meshObj.material = new Material((Shader)null) { name = "BotSkin" };
        GameObject sea = Obj("SeaPlane", world, typeof(MeshRenderer));
        sea.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "Sea" }, new Material((Shader)null) { name = "Foam" } };
        SetRenderQueue queue = sea.AddComponent<SetRenderQueue>();
        queue.queue = 3000;
        // One queue per shared material, in order: Sea at 3000, Unity's Transparent queue, and
        // Foam at 3001, one step after it.
        queue.queues = new[] { 3000, 3001 };
        sea.AddComponent<SmoothFollowTarget>().target = player.transform;
        // The sea follows the player's transform with its height set to 0.
        sea.GetComponent<SmoothFollowTarget>().height = 0;
        Obj("Buoy", new Vector3(10, 0, -10), world).AddComponent<rotate>();
        Obj("SpinningCoin", new Vector3(12, 1, -10), world).AddComponent<coinrotate>();

        // Edit-mode tools with their switches set: they run on the first frame.
        GameObject forest = Obj("Forest", new Vector3(-80, 0, -20), world);
        // The three palms stand 4 units apart, at x = -80, -76 and -72, as children of Forest.
        for (int i = 0; i < 3; i++) Obj("Palm" + i, new Vector3(-80 + 4 * i, 0, -20), forest.transform).AddComponent<Tree>();
        ChangeObjectToPrefab change = forest.AddComponent<ChangeObjectToPrefab>();
        change.prefab = Engine.Prefab(() => Obj("PalmTree", null, typeof(MeshFilter), typeof(MeshRenderer)));
        change.doIt = true;
        GameObject rocks = Obj("Rocks", new Vector3(-100, 0, -60), world);
        // Six children, all named "Rock", at x = -100, -97 and so on up to -85; the name must
        // match Name2destroy below.
        for (int i = 0; i < 6; i++) Obj("Rock", new Vector3(-100 + 3 * i, 0, -60), rocks.transform);
        countobject count = rocks.AddComponent<countobject>();
        count.Name2destroy = "Rock"; count.oneshot = true; count.boxadd = true;
        // The box size and height offset are stored on countobject for the boxadd switch set
        // above.
        count.boxsize = new Vector3(2, 1, 2); count.height = new Vector3(0, 0.5f, 0);

        // Debug helpers.
        Btn("BtnAddItems", playing, gc.AddItems);
        // InvTest starts with its go switch set.
        Obj("InvTest").AddComponent<InvTest>().go = true;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Takes the menu canvas and looks up its children "MainMenu", "LevelMenu" and "loading" by
    /// name, so that canvas must already have all three.
    /// </summary>
    static partial void MenuExtras(Transform canvas)
    {
        Obj("CrosspromoLoader").AddComponent<CrosspromoLoader>();
        Transform main = canvas.Find("MainMenu");
        Button policy = Btn("BtnPrivacyPolicy", main);
        policy.onClick.AddListener(policy.gameObject.AddComponent<BtnPrivacyPolicy>().OpenPolicy);
        Button youtube = Btn("BtnYouTube", main);
        youtube.onClick.AddListener(youtube.gameObject.AddComponent<ButtonYouTube>().OpenUrlYouTube);
        Button channel = Btn("BtnChannel", main);
        channel.onClick.AddListener(channel.gameObject.AddComponent<YoutubeButton>().Click_YoutubeButton);
        Resizer resizer = Obj("Resizer").AddComponent<Resizer>();
        resizer.btn = new[] { policy.gameObject, youtube.gameObject, channel.gameObject };
        // The three buttons sit in a row 120 units apart, at x = -120, 0 and 120, with y = -300.
        for (int i = 0; i < 3; i++) resizer.btn[i].transform.position = new Vector3(-120 + 120 * i, -300, 0);

        Transform levels = canvas.Find("LevelMenu");
        // AddComponent<Scrollbar> returns the scrollbar, and its gameObject, the LevelScroll
        // panel, is what receives ScrollSizeChange.
        Panel("LevelScroll", levels).AddComponent<Scrollbar>().gameObject.AddComponent<ScrollSizeChange>();
        canvas.Find("loading").gameObject.AddComponent<CreateOnAwake>();
        // The label's text is "Survival", and its localizator gets the key "menu_title".
        Label("Title", main, "Survival").gameObject.AddComponent<LANRIDORTextLocalizator>().TextKey = "menu_title";
    }
}
