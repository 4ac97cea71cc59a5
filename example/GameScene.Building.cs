// The building part of the game scene: the box's loot trigger, the underwater base with its doors and
// construction panel, the castle mission and the stations.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public partial class GameScene
{
    public FPS_nearDoor nearDoor;
    public UnderwaterBaseConstructor baseConstructor;
    public GameObject underwaterBase;

    partial void AddBuildingScene()
    {
        // The box is looted when the player walks into it: a trigger beside its solid box.
        Engine.Prefab(() => Box(prefabs[ItemType.BBox], new Vector3(3, 2, 3), true));
        AddModuleDoors(ItemType.U_SmallRoom, 3, true);
        AddModuleDoors(ItemType.U_BigRoom, 5, true);
        AddModuleDoors(ItemType.U_Corridor_I, 2, false);
        AddModuleDoors(ItemType.U_Corridor_X, 2, false);
        underwaterBase = Object.Instantiate(prefabs[ItemType.U_SmallRoom], new Vector3(60, -25, 0), Quaternion.identity);
        underwaterBase.name = "UnderwaterBase";
        underwaterBase.transform.SetParent(world, true);
        AddBaseControls();
        AddCastle();
        AddStations();
    }

    /// <summary>A base module's doors: side doors at the given distance (a corridor has two), top and bottom doors for rooms.</summary>
    void AddModuleDoors(ItemType type, float half, bool vertical)
    {
        GameObject module = prefabs[type];
        Engine.Prefab(() =>
        {
            MyDoors doors = module.AddComponent<MyDoors>();
            int sides = type == ItemType.U_Corridor_I ? 2 : 4;
            doors.Doors = Enumerable.Range(0, sides).Select(i => Door(module.transform, "Door" + i,
                Quaternion.Euler(0, i * (360 / sides), 0) * new Vector3(0, 0, half), new Vector3(0, i * (360 / sides), 0))).ToArray();
            if (vertical)
            {
                doors.TopDoors = new[] { Door(module.transform, "TopDoor", new Vector3(0, 1.5f, 0), new Vector3(-90, 0, 0)) };
                doors.BotDoors = new[] { Door(module.transform, "BotDoor", new Vector3(0, -1.5f, 0), new Vector3(90, 0, 0)) };
            }
            return doors;
        });
    }

    /// <summary>A door root: the two trigger sides under one parent, and the exit anchor new modules attach to.</summary>
    static GameObject Door(Transform module, string name, Vector3 position, Vector3 euler)
    {
        GameObject root = Obj(name, module);
        root.transform.localPosition = position;
        root.transform.localEulerAngles = euler;
        Transform sides = Obj("Sides", root.transform).transform;
        foreach (bool external in new[] { true, false })
        {
            GameObject side = Obj(external ? "Outside" : "Inside", sides);
            side.transform.localPosition = new Vector3(0, 0, external ? 1.2f : -1.2f);
            Box(side, new Vector3(1.5f, 2, 1.5f), true);
            side.AddComponent<FPS_DoorTrigger>().isExternal = external;
        }
        Obj("Exit", root.transform).AddComponent<DoorExitDirection>();
        return root;
    }

    /// <summary>The door buttons, the building viewpoint and the construction panel with the base recipes.</summary>
    void AddBaseControls()
    {
        nearDoor = player.GetComponent<FPS_nearDoor>();
        nearDoor.button_EnterBase = Btn("BtnEnterStation", playing, nearDoor.BTN_EnterStation, false).gameObject;
        nearDoor.button_ExitBase = Btn("BtnExitStation", playing, nearDoor.BTN_ExitStation, false).gameObject;
        nearDoor.button_Build = Btn("BtnBuildingMode", playing, nearDoor.BTN_BuildingMode, false).gameObject;
        nearDoor.FPSCamera = camera.transform;
        nearDoor.FPSCameraNormalPosition = Obj("CameraNormalPosition", player.transform).transform;
        nearDoor.FPSCameraNormalPosition.localPosition = camera.transform.localPosition;
        nearDoor.FPSCameraBuildingMode = Obj("CameraBuildingMode", player.transform).transform;
        nearDoor.FPSCameraBuildingMode.localPosition = new Vector3(0, 8, -8);

        GameObject panel = wc.BaseBuilderPanel;
        nearDoor.BaseConstructionPanel = panel;
        RecipeDetailsBuildings details = Panel("RecipeDetailsBuildings", panel.transform).AddComponent<RecipeDetailsBuildings>();
        details.icon = Img("Icon", details.transform);
        details.Recname = Label("Name", details.transform);
        IngredientRows(details.transform);
        details.ButtonCraft = Btn("BtnCraftModule", details.transform, details.Craft);
        foreach (CraftingRecipe r in items.recipes.Where(r => r.recList == RecipeList.UnderwaterBuildings))
        {
            Button b = Btn("Recipe" + r.result, panel.transform);
            Label("Text", b.transform, items.GetName(r.result));
            RecipeItem item = b.gameObject.AddComponent<RecipeItem>();
            item.craftingRecipe = r;
            b.onClick.AddListener(item.ItemClick);
        }
        baseConstructor = panel.AddComponent<UnderwaterBaseConstructor>();
        baseConstructor.recipeDetailsBuildings = details;
        baseConstructor.fps_nearDoor = nearDoor;
        nearDoor.UBC = baseConstructor;
        Btn("BtnExitBuildingMode", panel.transform, () => { nearDoor.BTN_ExitBuildingMode(); panel.SetActive(false); });
    }

    /// <summary>The castle site: the old castle, the new parts to build, the trestles, and the zone that offers the build button.</summary>
    void AddCastle()
    {
        GameObject site = Obj("Castle", new Vector3(-40, 0, 40), world);
        site.tag = "Castle";
        Box(site, new Vector3(10, 4, 10), true);
        gc.castleOld = Obj("CastleOld", site.transform);
        gc.castleNew = Enumerable.Range(0, 12).Select(i => Obj("CastlePart" + i, site.transform)).ToArray();
        foreach (GameObject p in gc.castleNew) p.SetActive(false);
        gc.kozli = Enumerable.Range(0, 9).Select(i => Obj("Trestle" + i, site.transform)).ToArray();
        gc.type = new[] { ItemType.WallSection, ItemType.Stone };
        gc.count = new[] { 2, 3 };
        player.AddComponent<stationTag>();
        gc.btnStation.GetComponent<Button>().onClick.AddListener(gc.CastleBuildings);
        Label("BombTimer", gc.NonDynamiteMessage.transform).gameObject.AddComponent<BombTimer>();
    }

    /// <summary>The spots stations are placed at (three by Count), the three stations, the beacon that follows station1 and a broken installation.</summary>
    void AddStations()
    {
        gc.stations = Enumerable.Range(0, 9).Select(i => Obj("StationSpot" + i, new Vector3(100 + 10 * i, 0, 100), world)).ToList();
        GameObject Station(string name)
        {
            GameObject s = Obj(name, world);
            s.tag = "Station";
            s.AddComponent<DinamiteScript>();
            return s;
        }
        Station("station0").AddComponent<TransformStation>().Count = 1;
        Station("station1").AddComponent<trst1>().Count = 2;
        Station("station2").AddComponent<trst2>().Count = 3;
        Obj("station1Beacon", world).AddComponent<TransformStation1>().Count = 2;
        Obj("BrokenInstallation", world).AddComponent<BrokenInstallation>().stationDestroy = true;
    }
}
