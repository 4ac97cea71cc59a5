// The game scene's creatures: animal spawners, armed bots, pedestrians, cars on waypoints, the helicopter, a turret and the boat.
// They stand far from the player's start; their prefabs are registered under Resources "Bots/..." and "Car/...".
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;
using static Scenes;

public partial class GameScene
{
    /// <summary>
    /// The player is prepared first, then the shared prefabs and man points, then the six builders.
    /// AddArmedBots must run before AddPedestrians and AddCars: it assigns the ragdoll field that
    /// the walkers use, and it returns the police prefab that the cop cars carry.
    /// </summary>
    partial void AddCreaturesScene()
    {
        player.layer = 8; // the armed bots' sight ray looks on layer 8
        // Both components are added only when missing, so ones already on the player are kept and
        // not duplicated.
        if (player.GetComponent<AudioSource>() == null) player.AddComponent<AudioSource>();
        if (player.GetComponent<FirstPersonController>() == null) player.AddComponent<FirstPersonController>();
        spawnbotonwp._carAIs = null; // a static cache that outlives a restart of the host: a new start has none
        Transform root = Obj("Creatures", world).transform;

        prefabmaster pm = Obj("prefabmaster", root).AddComponent<prefabmaster>();
        pm.bloodman = Effect("BloodMan");
        pm.bloodwoman = Effect("BloodWoman");
        // An explosion already assigned is kept; Unity's object bool is false for both null and
        // destroyed objects, so in either case a new prefab is made.
        if (!gc.explosion) gc.explosion = Effect("Explosion");
        // Four points lie 20 units from (-80, 1, -80) along ±x and ±z, around the pedestrian
        // spawner placed at that centre.
        foreach (Vector3 p in new[] { new Vector3(-80, 1, -60), new Vector3(-100, 1, -80), new Vector3(-80, 1, -100), new Vector3(-60, 1, -80) })
            Obj("ManPoint", p, root).tag = "ManPoint";

        AddAnimals(root);
        GameObject police = AddArmedBots(root);
        AddPedestrians(root);
        AddCars(root, police);
        AddHelicopterAndTurret(root);
        AddBoat(root);
    }

    /// <summary>
    /// These fields are assigned in AddArmedBots and read by the prefab builders there and in
    /// AddPedestrians; the local coin in AddCombatScene is a separate variable that hides this
    /// field inside that method.
    /// </summary>
    GameObject sndBotDeath, ragdoll, coin;

    /// <summary>
    /// An effect here is only a named object with an AudioSource; blood, explosion and death sound
    /// are all built this way.
    /// </summary>
    static GameObject Effect(string name) { return Engine.Prefab(() => Obj(name, null, typeof(AudioSource))); }

    void AddAnimals(Transform root)
    {
        Animal("BotBoar", BotTypeT.Ground, BotAggressiveness.Flee, 30, 30, ItemType.Meat, ItemType.AnimalSkin);
        Animal("BotWolf", BotTypeT.Ground, BotAggressiveness.Aggressive, 40, 50, ItemType.AnimalSkin);
        Animal("BotBear", BotTypeT.Ground, BotAggressiveness.Aggressive, 80, 100, ItemType.Meat, ItemType.Meat, ItemType.AnimalSkin);
        Animal("BotFish", BotTypeT.Fish, BotAggressiveness.Flee, 10, 20, ItemType.Fish);
        Obj("AnimalSpawn", new Vector3(0, 0, 100), root).AddComponent<SpawnAnimalBot>().waterObjectName = water.name;
        // Fish spawn 30 units below the surface; both spawners look up the water object by its
        // name.
        Obj("FishSpawn", new Vector3(0, -30, -100), root).AddComponent<SpawnAnimalBot>().waterObjectName = water.name;
        GameObject border = Obj("AnimalBorder", new Vector3(0, 1, 130), root);
        border.tag = "botBorder";
        // An 80-unit-wide trigger wall at z = 130, 30 units beyond the animal spawner at z = 100.
        Box(border, new Vector3(80, 4, 2), true);
    }

    /// <summary>An animal prefab: body, model with its Animator (Animation for fish), the attacking place and the HP bar.</summary>
    static void Animal(string name, BotTypeT type, BotAggressiveness mood, int health, int scores, params ItemType[] bonus)
    {
        GameObject p = Engine.Prefab(() =>
        {
            GameObject g = Obj(name, null, typeof(Rigidbody));
            g.tag = "Animal";
            // Only fish get a non-kinematic body; ground animals stay kinematic.
            g.GetComponent<Rigidbody>().isKinematic = type != BotTypeT.Fish;
            Box(g, new Vector3(1, 1.2f, 2));
            AnimalBotController a = g.AddComponent<AnimalBotController>();
            // The bonus list is kept as given, with duplicates: the bear carries Meat twice.
            a.botType = type; a.isAggressive = mood; a.healthMax = health; a.scores = scores; a.bonusItems = bonus;
            a.isAnimation = type == BotTypeT.Fish;
            // Fish get the legacy Animation component and every other animal gets an Animator,
            // following isAnimation.
            a.animationObject = Obj("Model", g.transform, a.isAnimation ? typeof(Animation) : typeof(Animator));
            a.attackingPlace = Obj("AttackingPlace", new Vector3(0, 0, 1), g.transform);
            BotHPBar bar = Obj("HPBar", new Vector3(0, 1.5f, 0), g.transform).AddComponent<BotHPBar>();
            bar.redBar = Obj("Red", bar.transform, typeof(MeshRenderer)).transform;
            bar.whiteBar = Obj("White", bar.transform, typeof(MeshRenderer)).transform;
            return g;
        });
        // Registered under "Bots/" plus the animal name, the same prefix used for the police and
        // shooting bot.
        Engine.RegisterResource("Bots/" + name, p);
    }

    /// <summary>A bot's WeaponController (isBot) on a child, its weapons on the arm, and its melee trigger in front.</summary>
    static WeaponController BotWeapons(GameObject g, params (ItemType type, WeaponType kind, float reach)[] list)
    {
        WeaponController w = Obj("Weapons", new Vector3(0, 0.5f, 0), g.transform).AddComponent<WeaponController>();
        w.isBot = true;
        // The arm and the arm rotator are the same transform, so the weapons turn with whatever
        // rotates the arm.
        w.arm = w.armRotator = Obj("Arm", w.transform).transform;
        w.weapons = list.Select(x =>
        {
            Weapon wp = Obj(x.type.ToString(), w.arm).AddComponent<Weapon>();
            wp.isBot = true; wp.itemType = x.type; wp.weaponType = x.kind; wp.attackDistance = x.reach;
            wp.damage = 10; wp.shootDelay = 0.5f; wp.swingTime = 0.5f;
            wp.weaponObject = Obj(x.type + "Model", wp.transform);
            return wp;
        }).ToArray();
        GameObject melee = Obj("MeleeTrigger", g.transform);
        // The melee trigger sits on the bot's root rather than on the Weapons child, and starts
        // disabled until a swing turns it on.
        w.meleeTrigger = Box(melee, Vector3.one, true);
        w.meleeTrigger.enabled = false;
        WeaponTrigger t = melee.AddComponent<WeaponTrigger>();
        t.IsBot = true;
        t.weaponController = w;
        return w;
    }

    static GameObject[] Meshes(GameObject g, int n)
    {
        // One inactive mesh per weapon slot: the police get 2 for their 2 weapons and the shooter
        // gets 4 for its 4.
        return Enumerable.Range(0, n).Select(i => { GameObject m = Obj("WeaponMesh" + i, g.transform); m.SetActive(false); return m; }).ToArray();
    }

    static GameObject Body(string name, params System.Type[] types)
    {
        // NavMeshAgent and Animator come first, and any extra component types are appended after
        // them.
        GameObject g = Obj(name, null, new[] { typeof(NavMeshAgent), typeof(Animator) }.Concat(types).ToArray());
        g.tag = "bot";
        Box(g, new Vector3(1, 2, 1));
        g.AddComponent<Player>().isBot = true;
        return g;
    }

    /// <summary>The police officer (BotController), the shooting bot and its BotAdder; returns the officer the cop cars leave.</summary>
    GameObject AddArmedBots(Transform root)
    {
        sndBotDeath = Effect("SndBotDeath");
        ragdoll = Engine.Prefab(() =>
        {
            GameObject g = Obj("Ragdoll", null, typeof(Rigidbody));
            g.GetComponent<Rigidbody>().drag = 2;
            g.AddComponent<MaterialChanger>().meshObj = Obj("Body", g.transform).AddComponent<SkinnedMeshRenderer>();
            return g;
        });
        coin = Engine.Prefab(() =>
        {
            GameObject g = Obj("BotCoin");
            Box(g, Vector3.one, true);
            g.AddComponent<Coin>().addMoney = 10;
            return g;
        });
        GameObject police = Engine.Prefab(() =>
        {
            GameObject g = Body("Police");
            BotController b = g.AddComponent<BotController>();
            // The pistol reaches 50 and the fists reach 5, so the same bot has a ranged attack and
            // a close one.
            b.weapons = BotWeapons(g, (ItemType.Pistol, WeaponType.Gun, 50), (ItemType.Fists, WeaponType.Melee, 5));
            b.weaponsMesh = Meshes(g, 2);
            b.animator = g.GetComponent<Animator>();
            b.BotRagDoll = ragdoll; b.sndDeath = sndBotDeath;
            return g;
        });
        GameObject shooter = Engine.Prefab(() =>
        {
            GameObject g = Body("ShootingBot");
            ShootingBotController s = g.AddComponent<ShootingBotController>();
            // Four slots made from two weapon types, each listed twice.
            s.weapons = BotWeapons(g, (ItemType.Pistol, WeaponType.Gun, 50), (ItemType.Rifle, WeaponType.Gun, 50),
                (ItemType.Pistol, WeaponType.Gun, 50), (ItemType.Rifle, WeaponType.Gun, 50));
            s.weaponsMesh = Meshes(g, 4);
            s.animator = g.GetComponent<Animator>();
            s.animatorW = Obj("WeaponAnimator", g.transform, typeof(Animator)).GetComponent<Animator>();
            s.meshObj = Obj("Body", g.transform).AddComponent<SkinnedMeshRenderer>();
            s.Shaders = new[] { "Skin1", "Skin2", "Skin3" }.Select(n => new Material((Shader)null) { name = n }).ToArray();
            s.BotRagDoll = ragdoll; s.sndDeath = sndBotDeath; s.coin = coin;
            return g;
        });
        Engine.RegisterResource("Bots/Police", police);
        Engine.RegisterResource("Bots/ShootingBot", shooter);
        BotAdder adder = Obj("BotAdder", new Vector3(60, 1, 60), root).AddComponent<BotAdder>();
        // New shooting bots appear within 5 units of (60, 1, 60), three seconds apart.
        adder.bot = shooter; adder.radius = 5; adder.botTimeDelay = 3; adder.makeNewBots = true;
        return police;
    }

    void AddPedestrians(Transform root)
    {
        // Man and woman differ only in their name and the Death_man woman flag; both use the
        // shared ragdoll.
        GameObject Walker(string name, bool woman) => Engine.Prefab(() =>
        {
            GameObject g = Body(name, typeof(Ai_Man));
            Obj("Body", g.transform).AddComponent<SkinnedMeshRenderer>();
            Death_man d = g.AddComponent<Death_man>();
            d.woman = woman;
            d.BotRagDoll = ragdoll;
            return g;
        });
        Res_Man rm = Obj("Res_Man", new Vector3(-80, 1, -80), root).AddComponent<Res_Man>();
        rm.bot = new[] { Walker("Man", false), Walker("Woman", true) };
        rm.botMax = 4; rm.radius = 10; rm.botAddDelay = 2;
        GameObject zone = Obj("PedestrianZone", new Vector3(-80, 1, -80), root);
        // The 50 by 50 zone reaches 25 units from the centre, so it covers the ManPoints 20 units
        // out.
        Box(zone, new Vector3(50, 4, 50), true);
        zone.AddComponent<Spawnorenot>();
    }

    /// <summary>Cars and cop cars under Resources "Car/", the waypoint road they drive, a brake zone on it and a player zone ("tank") beside it.</summary>
    void AddCars(Transform root, GameObject police)
    {
        GameObject CarPrefab(string name, bool cop) => Engine.Prefab(() =>
        {
            GameObject g = Obj(name, null, typeof(NavMeshAgent));
            g.tag = "bot";
            Box(g, new Vector3(2, 1.5f, 4), true);
            Player pl = g.AddComponent<Player>();
            // Cars count as bots and as cars; their box is a trigger, unlike the solid bodies of
            // walking bots.
            pl.isBot = pl.isCar = true;
            Car c = g.AddComponent<Car>();
            c.cop = cop;
            if (cop)
            {
                c.prefab = police;
                c.migalka_sound = Sound("Siren", g.transform);
                c.migalka_red = Obj("LightRed", g.transform, typeof(Light));
                c.migalka_blue = Obj("LightBlue", g.transform, typeof(Light));
                // The siren lights start switched off.
                c.migalka_red.SetActive(false);
                c.migalka_blue.SetActive(false);
            }
            return g;
        });
        Engine.RegisterResource("Car/Car", CarPrefab("Car", false));
        Engine.RegisterResource("Car/CopCar", CarPrefab("CopCar", true));

        spawnbotonwp sp = Obj("CarSpawner", new Vector3(100, 0, -100), root).AddComponent<spawnbotonwp>();
        // Cars are spawned with respect to the player's transform, at most three.
        sp.res_car = player.transform; sp.maxbot = 3; sp.RandomCount = 2; sp.lowDist = 20; sp.HightDist = 250;
        Vector3[] at = { new Vector3(80, 0.5f, -80), new Vector3(120, 0.5f, -80), new Vector3(120, 0.5f, -120), new Vector3(80, 0.5f, -120), new Vector3(100, 0.5f, -140) };
        // The road graph: 0 leads to 1, 1 to 2, and 2 branches to 3 or to 4; 4 rejoins at 3, and 3
        // returns to 0. So a car at WP2 takes either 2-3-0 or the detour 2-4-3-0.
        int[][] next = { new[] { 1 }, new[] { 2 }, new[] { 3, 4 }, new[] { 0 }, new[] { 3 } };
        WP[] wps = at.Select((p, i) =>
        {
            GameObject w = Obj("WP" + i, p, sp.transform);
            w.tag = "WP";
            Box(w, new Vector3(4, 4, 4), true);
            return w.AddComponent<WP>();
        }).ToArray();
        // Links are set only after every waypoint exists, because entries such as 0 leading to 1
        // point to waypoints later in the array.
        for (int i = 0; i < wps.Length; i++) wps[i].next_wps = next[i].Select(j => wps[j].transform).ToList();

        // The brake zone lies at x = 100, halfway between WP0 (x = 80) and WP1 (x = 120) on the
        // road along z = -80.
        GameObject brake = Obj("BrakeZone", new Vector3(100, 1, -80), root);
        Box(brake, new Vector3(6, 4, 6), true);
        brake.AddComponent<breakzone>();
        GameObject stop = Obj("PlayerZone", new Vector3(140, 1, -100), root);
        // Tagged "tank" and placed 20 units east of the x = 120 edge of the road.
        stop.tag = "tank";
        Box(stop, new Vector3(6, 4, 6), true);
        stop.AddComponent<breakzone>();
    }

    void AddHelicopterAndTurret(Transform root)
    {
        // A single bullet prefab, with a small trigger box, serves both the helicopter and the
        // turret.
        GameObject bullet = Engine.Prefab(() =>
        {
            GameObject g = Obj("Bullet", null, typeof(Rigidbody));
            Box(g, new Vector3(0.2f, 0.2f, 0.5f), true);
            return g;
        });
        Transform FirePoint(Transform gun)
        {
            Transform t = Obj("FirePoint", gun).transform;
            t.localRotation = Quaternion.Euler(0, 180, 0); // the barrel looks backwards: shots go out along -forward
            return t;
        }
        GameObject Kinematic(string name, Vector3 at, Transform parent)
        {
            // Kinematic, so a gun rides along with its parent and physics does not move it.
            GameObject g = Obj(name, at, parent, typeof(Rigidbody));
            g.GetComponent<Rigidbody>().isKinematic = true;
            return g;
        }

        GameObject heli = Obj("Helicopter", new Vector3(100, 10, -100), root, typeof(Rigidbody));
        heli.tag = "Helic";
        heli.GetComponent<Rigidbody>().drag = 1;
        Box(heli, new Vector3(2, 2, 4));
        heli.AddComponent<helicmove>().isActive = true;
        Obj("Rotor", heli.transform.position + Vector3.up, heli.transform).AddComponent<rotateHelic>();
        GameObject hgun = Kinematic("HelicGun", heli.transform.position, heli.transform);
        // The gun carries a 30-unit trigger cube centred on the helicopter.
        Box(hgun, new Vector3(30, 30, 30), true);
        helicfire hf = hgun.AddComponent<helicfire>();
        hf.bulletPrefab = bullet;
        hf.firepoint = FirePoint(hgun.transform);

        GameObject turret = Kinematic("Turret", new Vector3(-100, 0, 60), root);
        // The head is 2 units above the turret base; the gun sits at the head's position and turns
        // with it.
        GameObject head = Kinematic("TurretHead", new Vector3(-100, 2, 60), turret.transform);
        head.AddComponent<rotateTurrel>().isActive = true;
        GameObject tgun = Obj("TurretGun", head.transform.position, head.transform);
        Box(tgun, new Vector3(30, 10, 30), true);
        fireturrel ft = tgun.AddComponent<fireturrel>();
        // The turret's shots use force 1000, with a separate value of 100 for forceH.
        ft.isActive = true; ft.bulletPrefab = bullet; ft.weaponGranade_force = 1000; ft.weaponGranade_forceH = 100;
        ft.firepoint = FirePoint(tgun.transform);
    }

    void AddBoat(Transform root)
    {
        GameObject boat = Obj("Boat", new Vector3(-60, 0.5f, 0), root, typeof(Rigidbody));
        Rigidbody rb = boat.GetComponent<Rigidbody>();
        rb.drag = 1; rb.angularDrag = 1;
        Box(boat, new Vector3(3, 1, 5), true);
        Boat b = boat.AddComponent<Boat>();
        b.speed = 10; b.speedRot = 2;
        var btn = Btn("BOATBTN", playing);
        // At zero scale the button takes no screen space, while its click listener still calls
        // SkipBoat.
        btn.transform.localScale = Vector3.zero;
        BoatBtn bb = btn.gameObject.AddComponent<BoatBtn>();
        btn.onClick.AddListener(bb.SkipBoat);
    }
}
