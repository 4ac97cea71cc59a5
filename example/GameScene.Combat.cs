// The game scene's combat and gathering: trees, a rock, a water plant, a flower, an animal and a bot target,
// a pond on the Water layer, coins, a health pack, map parts, a trap, grenade throwers with a tank and a helicopter.
using UnityEngine;
using static Scenes;

public partial class GameScene
{
    partial void AddCombatScene()
    {
        // Everything built here is parented to this transform and laid out in rows along z at x
        // from 30 upward; the local functions Tree and Thrower at the end of the method place
        // their objects under the same area.
        Transform area = Obj("CombatArea").transform;

        // The melee weapons' attack clip on the arm: its event at the end of the swing closes the melee trigger.
        AnimationEventsHelper events = wc.arm.gameObject.AddComponent<AnimationEventsHelper>();
        events.weaponController = wc;
        Animator arm = wc.arm.gameObject.AddComponent<Animator>();
        // Every melee weapon shares the one Animator on the arm, so a single attack clip and its
        // end-of-swing event serve all of them.
        foreach (Weapon w in wc.weapons) if (w.weaponType == WeaponType.Melee) w.animator = arm;
        wc.arm.gameObject.AddComponent<AnimationEventAt>().Set(events, "MeleeTriggerOff", 0.5f, "Attack");
        // The bow is taken by position: whatever sits at index 5 of the weapon list is configured
        // here, and a list shorter than six entries throws before anything below runs.
        Weapon bow = wc.weapons[5];
        bow.arrowPlace.localPosition = new Vector3(0, 0, 1);
        bow.bulletsInMag = 1;
        bow.bulletsMag = 5;
        // The arrow prefab is registered only when Resources.Load finds no asset at that path, so
        // a real asset there takes precedence over this built one.
        if (Resources.Load("Prefabs/ArrowPrefab") == null) Engine.RegisterResource("Prefabs/ArrowPrefab", Engine.Prefab(() =>
        {
            GameObject root = Obj("ArrowPrefab");
            GameObject a = Obj("Arrow", root.transform, typeof(Rigidbody), typeof(ConstantForce));
            // The arrow starts inert: kinematic, force switched off and collider disabled.
            a.GetComponent<Rigidbody>().isKinematic = true;
            ConstantForce force = a.GetComponent<ConstantForce>();
            // relativeForce is applied in the arrow's local space, so once enabled it pushes 50
            // units along the arrow's own forward axis, whichever way it was aimed.
            force.relativeForce = new Vector3(0, 0, 50);
            force.enabled = false;
            Box(a, new Vector3(0.1f, 0.1f, 0.6f)).enabled = false;
            a.AddComponent<Arrow>();
            return root;
        }));
        // Same check as for the arrow: the fire effect is built only when no Fx_fire asset exists.
        if (Resources.Load("Fx_fire") == null) Engine.RegisterResource("Fx_fire", Engine.Prefab(() => Obj("Fx_fire", null, typeof(ParticleSystem))));

        // Row z = 30: what the melee weapons hit.
        GameObject coconut = Engine.Prefab(() =>
        {
            GameObject g = Obj("Coconut");
            Box(g, Vector3.one * 0.5f, true);
            g.AddComponent<LootItem>().whatToLoot = new[] { Ingredient(ItemType.Coconut, 1) };
            return g;
        });
        TreeController palm = Tree("PalmTree", 30, 4, Ingredient(ItemType.Wood, 2));
        palm.coconut = coconut;
        palm.destroyImmediately = false;
        palm.timeToLive = 1;
        palm.chopSound = Sound("sndChop", palm.transform);
        // With no loot arguments the params array is empty, so the rock's recipe has zero
        // ingredients rather than null ones.
        TreeController rock = Tree("Rock", 34, 2);
        rock.isRandom = true;
        rock.isFinite = true;
        rock.treeHealthMax = 3;
        Tree("Seaweed", 38, 2, Ingredient(ItemType.Fiber, 1)).isWater = true;
        TreeController bush = Tree("FlowerBush", 42, 2, Ingredient(ItemType.Flower, 1));
        bush.treeHealthMax = 1;
        // The flower stands at z = 31, one unit in front of the bush at the same x = 42, and is
        // linked to that bush through treec.
        Flower flower = Obj("Flower", new Vector3(42, 0, 31), area).AddComponent<Flower>();
        flower.treec = bush;
        flower.gethealthmax = 30;

        // Animals live under a spawn point (switched off here) that they leave when they die.
        GameObject spawn = Obj("GoatSpawn", new Vector3(46, 0, 30), area);
        spawn.AddComponent<SpawnAnimalBot>().enabled = false;
        GameObject goat = Obj("Goat", new Vector3(46, 0, 30), spawn.transform, typeof(Rigidbody), typeof(Animator));
        goat.tag = "Animal";
        // Kinematic with zero move speed, so the goat stays where it is placed and physics does
        // not move it.
        goat.GetComponent<Rigidbody>().isKinematic = true;
        // Centre y = 1 with height 2 makes the box span y = 0 to 2, standing on the ground instead
        // of half sunk.
        Box(goat, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
        AnimalBotController animal = goat.AddComponent<AnimalBotController>();
        animal.animationObject = goat;
        animal.attackingPlace = goat;
        animal.isAggressive = BotAggressiveness.Calm;
        animal.moveSpeed = 0;
        animal.healthMax = 100;

        GameObject bot = Obj("BotTarget", new Vector3(50, 0, 30), area);
        bot.tag = "bot";
        Box(bot, new Vector3(1, 2, 1)).center = new Vector3(0, 1, 0);
        bot.AddComponent<Player>().isBot = true;

        // Row z = 55: the pond the rod is cast into.
        GameObject pond = Obj("Pond", new Vector3(30, 0, 55), area);
        // The layer number is looked up by name, so the pond uses whatever index the project
        // assigns to Water.
        pond.layer = LayerMask.NameToLayer("Water");
        Box(pond, new Vector3(6, 4, 6), true);

        // Row z = 70: pickups and a trap.
        GameObject coin = Obj("Coin", new Vector3(30, 1, 70), area);
        Box(coin, Vector3.one * 0.5f, true);
        coin.AddComponent<Coin>().addMoney = 50;
        HealthPack pack = Obj("HealthPack", new Vector3(34, 1, 70), area).AddComponent<HealthPack>();
        pack.addH = 200;
        pack.player = player.GetComponent<Player>();
        pack.pos = player.transform;
        Transform pieces = Panel("MapPieces", playing).transform;
        // PMapa is indexed from 0 while each part's iPart counts from 1: loop i = 0 gives MapPart1
        // at x = 38, and i = 1 gives MapPart2 at x = 42.
        gc.PMapa = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Obj("MapPart" + (i + 1), new Vector3(38 + 4 * i, 1, 70), area);
            Box(part, Vector3.one * 0.5f, true);
            PartOfMap p = part.AddComponent<PartOfMap>();
            p.iPart = i + 1;
            p.partmapa = gc.PMapa[i] = part;
            p.mapa = Img("MapPiece" + (i + 1), pieces, Blank("MapPiece" + (i + 1))).gameObject;
            p.mapa.SetActive(false);
            // Needs an active object named sndCoin with an AudioSource already in the scene;
            // otherwise Find returns null and GetComponent throws.
            p.coin = GameObject.Find("sndCoin").GetComponent<AudioSource>();
        }
        GameObject trapObj = Obj("Trap", new Vector3(46, 0.5f, 70), area, typeof(Rigidbody));
        Box(trapObj, Vector3.one, true);
        Trap trap = trapObj.AddComponent<Trap>();
        trap.p1 = Obj("Jaw1", trapObj.transform).transform;
        trap.p2 = Obj("Jaw2", trapObj.transform).transform;

        // Row z = 90: grenade throwers, a tank and a helicopter.
        GameObject explosion = Engine.Prefab(() => Obj("Explosion", null, typeof(ParticleSystem)));
        GameObject explosionSound = Engine.Prefab(() => Obj("ExplosionSound", null, typeof(AudioSource)));
        // The grenade uses delay 1.5 with isBullet false; the bomb thrown at x = 70 uses delay 5
        // with isBullet true.
        Thrower("Grenadier", 60, Grenade("Grenade", false, 1.5f, explosion, explosionSound));
        Thrower("Bomber", 70, Grenade("Bomb", true, 5, explosion, explosionSound));
        GameObject tank = Obj("Tank", new Vector3(60, 1, 94), area, typeof(Rigidbody));
        tank.tag = "tank";
        tank.GetComponent<Rigidbody>().isKinematic = true;
        Box(tank, new Vector3(3, 2, 4));
        GameObject wp = Obj("WP1", new Vector3(70, 1.6f, 120), area);
        wp.tag = "WP";
        Box(wp, new Vector3(4, 4, 4), true);
        // Kinematic and without gravity, so the helicopter hangs at y = 1.6 and moves only under
        // helicmove.
        GameObject heli = Obj("TargetHelicopter", new Vector3(70, 1.6f, 94), area, typeof(Rigidbody));
        heli.tag = "Helic";
        heli.GetComponent<Rigidbody>().isKinematic = true;
        heli.GetComponent<Rigidbody>().useGravity = false;
        Box(heli, new Vector3(3, 2, 4));
        heli.AddComponent<helicmove>();
        // The helicopter's gun child starts with its helicfire component disabled.
        Obj("TargetHelicGun", heli.transform).AddComponent<helicfire>().enabled = false;

        // A resource on row z = 30 whose box stands on the ground; the melee trigger reaches it from z = 28.5.
        TreeController Tree(string name, float x, float height, params CraftingIngredient[] loot)
        {
            GameObject g = Obj(name, new Vector3(x, 0, 30), area);
            // The centre sits at height / 2, so each box rests on the ground: the palm (height 4)
            // spans y = 0 to 4, and the rock (height 2) spans y = 0 to 2.
            Box(g, new Vector3(1, height, 1)).center = new Vector3(0, height / 2, 0);
            TreeController t = g.AddComponent<TreeController>();
            t.loot = new CraftingRecipe { ingredients = loot };
            return t;
        }
        // A bot's weapon holder facing +z at z = 88 that throws its grenade when fired.
        void Thrower(string name, float x, GameObject bullet)
        {
            GameObject g = Obj(name, new Vector3(x, 1.6f, 88), area);
            WeaponController w = g.AddComponent<WeaponController>();
            w.isBot = true;
            // The weapon needs an AudioSource on its own object, so it is created together with
            // it.
            Weapon gun = Obj(name + "Weapon", g.transform, typeof(AudioSource)).AddComponent<Weapon>();
            gun.isBot = true;
            gun.isActive = true;
            gun.weaponType = WeaponType.Grenade;
            gun.bulletPrefab = bullet;
            gun.weaponGranade_force = 200;
            gun.shootDelay = 1;
            // The holder owns this single grenade weapon; the grenade force is 200 and there is
            // one second between throws.
            w.weapons = new[] { gun };
        }
    }

    static CraftingIngredient Ingredient(ItemType type, int count) { return new CraftingIngredient { type = type, count = count }; }

    /// <summary>
    /// Each call builds its own prefab; only the name, isBullet and delay differ, while energy 20
    /// and radius 5 are the same for every grenade.
    /// </summary>
    static GameObject Grenade(string name, bool isBullet, float delay, GameObject effect, GameObject sound)
    {
        return Engine.Prefab(() =>
        {
            GameObject g = Obj(name, null, typeof(Rigidbody));
            Box(g, Vector3.one * 0.3f);
            WGranade w = g.AddComponent<WGranade>();
            w.isBullet = isBullet;
            w.delay = delay;
            w.energy = 20;
            w.radius = 5;
            w.postEffect = effect;
            w.explSnd = sound;
            return g;
        });
    }
}
