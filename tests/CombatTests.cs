// Combat and gathering: melee and trees, guns, grenades, bow, fishing, pickups and traps.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Scene handle that StartGame sets at the start of each fact. Player data (pd), the game
    /// controller (gc) and the weapon controller (wc) are all read through it.
    /// </summary>
    GameScene s;

    /// <summary>
    /// Looks the object up by name through GameTest.Get and returns its component of type T.
    /// </summary>
    static T Find<T>(string name) { return Get(name).GetComponent<T>(); }
    /// <summary>
    /// Reads the count for one item type from the backpack singleton. A type with no entry gives 0,
    /// so an assert can check that something is absent without a failed lookup.
    /// </summary>
    static int Count(ItemType t) { return InventoryBackpack.Instance.itemsDictionary.TryGetValue(t, out InventoryItem i) ? i.count : 0; }
    /// <summary>
    /// One tap of the on-screen fire button: a press command, then a release right away with no
    /// wait between them.
    /// </summary>
    void Fire() { Cmd("click BtnFire Press"); Cmd("click BtnFire Release"); }
    /// <summary>
    /// Waits 0.3 s before tapping, so repeated melee hits are spaced apart. Every hit after the
    /// first one in a sequence goes through this.
    /// </summary>
    void Swing() { Cmd("wait 0.3"); Fire(); }
    /// <summary>
    /// Loots the weapon and then each extra item through GameController commands, then equips the
    /// weapon. Prepend puts the weapon first, so Equip(Pistol, PostolBullet, PostolBullet) loots
    /// the pistol, a bullet and a bullet in that order.
    /// </summary>
    void Equip(ItemType weapon, params ItemType[] items)
    {
        foreach (ItemType t in items.Prepend(weapon)) Cmd("click GameController LootTheItem " + t);
        Cmd("click GameController Equip " + weapon);
    }

    [Fact]
    public void MeleeSwingsCostEnergyAndChopATreeForFruitLootScoresAndXp()
    {
        s = StartGame();
        var palm = Find<TreeController>("PalmTree");
        // At (30, 1, 28.5) the palm tree is in melee reach. The first tap both spends energy and
        // takes one point of the tree's health.
        Cmd("move FPSController 30 1 28.5");
        float energy = s.pd.energyCurrent;
        Fire();
        // One swing costs exactly 10 energy. A precision of 0 compares both values rounded to
        // whole numbers.
        Assert.Equal(energy - 10, s.pd.energyCurrent, 0);
        Assert.Equal(4, palm.treeHealth);
        // The HP bar object reads 4 of 5, which matches the tree's health after one hit.
        Assert.Equal((4, 5), (s.pd.barHPobj.pcur, s.pd.barHPobj.pmax));
        Swing(); Swing();
        // After three hits, three coconut loot clones lie in the scene.
        Assert.Equal(3, Object.FindObjectsOfType<LootItem>().Count(l => l.name == "Coconut(Clone)"));
        Swing(); Swing();
        // Five hits in all bring the tree's health to 0.
        Assert.Equal(0, palm.treeHealth);
        Assert.Equal(0, Count(ItemType.Wood));
        // The wood arrives late: the backpack holds 0 right after the last hit and 2 once 1.1 s
        // have passed.
        Cmd("wait 1.1");
        Assert.Equal(2, Count(ItemType.Wood));
        // Felling pays 10 score and 10 XP. The tree is then destroyed, and Unity's bool conversion
        // is false for a destroyed object.
        Assert.Equal((10, 10), (s.gc.scores, s.gc.playerXP));
        Assert.False(palm);
        // Screen() renders the UI as text, and the pickup message must appear in it.
        Assert.Contains("You picked up a Wood", Screen());
        NoErrors();
    }

    [Fact]
    public void MeleeNeedsEnergyHitsAnimalsAndBotsAndTheAnimationEventClosesTheTrigger()
    {
        s = StartGame();
        Cmd("move FPSController 60 1 28.5");
        // 5 energy is below the 10 a swing costs. The tap must neither open the melee trigger nor
        // spend any energy.
        s.pd.energyCurrent = 5;
        Fire();
        Assert.False(s.wc.meleeTrigger.enabled);
        Assert.Equal(5, s.pd.energyCurrent, 0);
        s.pd.energyCurrent = 100;
        Fire();
        Assert.True(s.wc.meleeTrigger.enabled);
        // Within 0.6 s the swing animation's event has turned the trigger off again.
        Cmd("wait 0.6");
        Assert.False(s.wc.meleeTrigger.enabled);
        var rock = Find<TreeController>("Rock");
        int health = rock.treeHealth;
        // Walking into the rock while the trigger is closed leaves its health unchanged, so
        // contact alone does no damage.
        Cmd("move FPSController 34 1 28.5");
        Assert.Equal(health, rock.treeHealth);

        Cmd("move FPSController 46 1 28.5");
        Swing();
        // Melee damage is checked as a range, leaving the goat at 91 to 95, because the exact
        // amount may vary.
        Assert.InRange(Find<AnimalBotController>("Goat").healthCurrent, 91, 95);
        Assert.False(s.wc.meleeTrigger.enabled);
        Cmd("move FPSController 50 1 28.5");
        Swing();
        var bot = Find<Player>("BotTarget");
        Assert.InRange(bot.health, 31, 35);
        // Hitting the bot raises gc.agression to 1. The HP bar then reads 40 of 40.
        Assert.Equal(1, s.gc.agression);
        Assert.Equal((40, 40), (s.pd.barHPobj.pcur, s.pd.barHPobj.pmax));
        NoErrors();
    }

    [Fact]
    public void RockRegrowsWithRandomLootAndWaterPlantYieldsOnlyToMachete()
    {
        s = StartGame();
        var rock = Find<TreeController>("Rock");
        Cmd("move FPSController 34 1 28.5");
        // Seeding Unity's Random with 3 makes the rock's random loot repeat from run to run.
        Random.InitState(3);
        // After three hits the rock is still in the scene at health 3 and has paid 10 score.
        Fire(); Swing(); Swing();
        Cmd("wait 0.1");
        Assert.True(rock);
        Assert.Equal(3, rock.treeHealth);
        Assert.Equal(10, s.gc.scores);
        // Loot is random: 0 to 3 stone and at most one each of iron, flint and charcoal. The
        // backpack may hold nothing else apart from the fists.
        Assert.InRange(Count(ItemType.Stone), 0, 3);
        foreach (ItemType t in new[] { ItemType.Iron, ItemType.Flint, ItemType.Charcoal }) Assert.InRange(Count(t), 0, 1);
        Assert.True(InventoryBackpack.Instance.itemsDictionary.Keys.All(t => t == ItemType.Fists || t == ItemType.Stone
            || t == ItemType.Iron || t == ItemType.Flint || t == ItemType.Charcoal));

        // At (38, 1, 28.5) stands the water plant. A bare-handed hit yields no fiber, two machete
        // hits yield 2, and the plant stays in the scene.
        Cmd("move FPSController 38 1 28.5");
        Swing();
        Assert.Equal(0, Count(ItemType.Fiber));
        Equip(ItemType.Machete);
        Swing(); Swing();
        Assert.Equal(2, Count(ItemType.Fiber));
        Assert.True(Get("Seaweed"));
        NoErrors();
    }

    [Fact]
    public void GunShootsAnimalsAndBotsAndReloadsFromTheBackpack()
    {
        s = StartGame();
        // Index 3 of the weapon controller's list is taken to be the pistol. Indices 4, 5 and 6
        // below are the rifle, bow and fishing rod.
        Weapon pistol = s.wc.weapons[3];
        Equip(ItemType.Pistol, ItemType.PostolBullet, ItemType.PostolBullet);
        // Two looted PostolBullet items give two spare magazines and an empty current one. After
        // 1.1 s a reload fills 12 rounds, using one magazine and one backpack item.
        Assert.Equal((0, 2), (pistol.bulletsInMag, pistol.bulletsMag));
        Cmd("wait 1.1");
        Assert.Equal((12, 1, 1), (pistol.bulletsInMag, pistol.bulletsMag, Count(ItemType.PostolBullet)));
        Assert.Contains("WeaponStats: text=\"12 / 12\"", Screen());

        Cmd("move FPSController 46 1 20");
        Fire();
        // A gunshot leaves the goat at 71 to 85, a wider and deeper range than the melee hit.
        Assert.InRange(Find<AnimalBotController>("Goat").healthCurrent, 71, 85);
        Cmd("move FPSController 50 1 20");
        Swing();
        var bot = Find<Player>("BotTarget");
        Assert.InRange(bot.health, 11, 25);
        // The HP bar shows the bot's current health over a maximum of 40.
        Assert.Equal((bot.health, 40), (s.pd.barHPobj.pcur, s.pd.barHPobj.pmax));
        Assert.Equal(1, s.gc.agression);

        Cmd("move FPSController 80 1 20");
        // Empties both remaining magazines. Holding the button fires repeatedly, and the inner
        // loop polls every 0.1 s until the magazine is empty. After the release, 1.1 s is left for
        // a reload.
        for (int mag = 0; mag < 2; mag++)
        {
            Cmd("click BtnFire Press");
            while (pistol.bulletsInMag > 0) Cmd("wait 0.1");
            Cmd("click BtnFire Release");
            Cmd("wait 1.1");
        }
        Assert.Equal((0, 0, 0), (pistol.bulletsInMag, pistol.bulletsMag, Count(ItemType.PostolBullet)));
        // With no rounds, magazines or backpack bullets left, canFire is false and a further tap
        // fires nothing.
        Assert.False(pistol.canFire);
        Fire();
        Assert.Equal(0, pistol.bulletsInMag);
        Assert.Contains("WeaponStats: text=\"0 / 0\"", Screen());
        NoErrors();
    }

    [Fact]
    public void RifleWithoutBulletsDoesNotFireAndLightsTheFlareWhereItHits()
    {
        s = StartGame();
        Weapon rifle = s.wc.weapons[4];
        GameObject flare = Get("GlobalFire");
        Cmd("move FPSController 34 1 20");
        Equip(ItemType.Rifle);
        // Without any RifleBullet item, the wait brings no reload. A tap then leaves 0 rounds and
        // the flare hidden.
        Cmd("wait 1.1");
        Fire();
        Assert.Equal(0, rifle.bulletsInMag);
        Assert.False(flare.activeSelf);

        // Equipping again with one RifleBullet item lets the reload fill 30 rounds, and one shot
        // leaves 29.
        Equip(ItemType.Rifle, ItemType.RifleBullet);
        Cmd("wait 1.1");
        Assert.Equal(30, rifle.bulletsInMag);
        Fire();
        Assert.Equal(29, rifle.bulletsInMag);
        Assert.True(flare.activeSelf);
        // The GlobalFire flare is placed where the shot hit: (34, 1.6, 29.5), straight ahead of
        // the player standing at (34, 1, 20). It is hidden again within 0.3 s.
        Assert.Equal(new Vector3(34, 1.6f, 29.5f), flare.transform.position);
        Cmd("wait 0.3");
        Assert.False(flare.activeSelf);
        NoErrors();
    }

    [Fact]
    public void GrenadeHitsTheTankAndExplodesAfterItsDelayHurtingThePlayerAndTheAnimalNearIt()
    {
        s = StartGame();
        var me = s.player.GetComponent<Player>();
        // The player and the goat are placed close together near the tank. The Grenadier's Fire
        // spawns a grenade clone tagged PlayerBullet.
        Cmd("move FPSController 63 1 93");
        Cmd("move Goat 61 1 92");
        Cmd("click Grenadier Fire");
        var grenade = Find<WGranade>("Grenade(Clone)");
        Assert.Equal("PlayerBullet", grenade.tag);
        Cmd("wait 0.8");
        // At 0.8 s the grenade has struck the tank, whose Rigidbody is no longer kinematic. It has
        // not yet exploded: it still exists and the player still has 10000 health.
        Assert.False(Get("Tank").GetComponent<Rigidbody>().isKinematic);
        Assert.True(grenade);
        Assert.Equal(10000, me.health);
        Cmd("wait 0.8");
        // By 1.6 s the delay has passed. The grenade is gone, the player has lost 10 to 30, the
        // goat is at 60 to 70, and explosion and sound clones exist.
        Assert.False(grenade);
        Assert.InRange(me.health, 9970, 9990);
        Assert.InRange(Find<AnimalBotController>("Goat").healthCurrent, 60, 70);
        Assert.True(Get("Explosion(Clone)"));
        Assert.True(Get("ExplosionSound(Clone)"));
        NoErrors();
    }

    [Fact]
    public void ImpactBombExplodesOnTheHelicopterAndSparesAFarPlayer()
    {
        s = StartGame();
        // The bomb goes off on impact within 1.2 s. The helicopter then falls under gravity with
        // helicmove disabled and a fire effect attached, while the distant player keeps 10000
        // health.
        Cmd("click Bomber Fire");
        var bomb = Find<WGranade>("Bomb(Clone)");
        Cmd("wait 1.2");
        Assert.False(bomb);
        GameObject heli = Get("TargetHelicopter");
        Assert.True(heli.GetComponent<Rigidbody>().useGravity);
        Assert.False(heli.GetComponent<helicmove>().enabled);
        Assert.Contains(heli.transform.Cast<Transform>(), t => t.name == "Fx_fire(Clone)");
        Assert.Equal(10000, s.player.GetComponent<Player>().health);
        NoErrors();
    }

    [Fact]
    public void BowPullsAnArrowThenShootsItIntoTheAnimal()
    {
        s = StartGame();
        Weapon bow = s.wc.weapons[5];
        var goat = Find<AnimalBotController>("Goat");
        Equip(ItemType.Bow);
        Cmd("move FPSController 46 1 20");
        // Pressing fire puts an arrow on the bow, parented under an ArrowPrefab clone. After 1.1 s
        // of holding, the bow counts as pulled.
        Cmd("click BtnFire Press");
        Arrow arrow = bow.arrow;
        Assert.Equal("ArrowPrefab(Clone)", arrow.transform.parent.name);
        Cmd("wait 1.1");
        Assert.True(bow.bowIsPulled);
        // The release detaches the arrow, leaving it with no parent, and takes the bow's one
        // round.
        Cmd("click BtnFire Release");
        Assert.Null(arrow.transform.parent);
        Assert.Equal(0, bow.bulletsInMag);
        Cmd("wait 1.2");
        // After 1.2 s of flight the arrow has hit and is parented to the goat, which is left at 81
        // to 90. The bow then holds 1 round with 4 spare.
        Assert.True(arrow.hasHit);
        Assert.Same(goat.transform, arrow.transform.parent);
        Assert.InRange(goat.healthCurrent, 81, 90);
        Assert.Equal((1, 4), (bow.bulletsInMag, bow.bulletsMag));
        // The stuck arrow is removed within 10 s.
        Cmd("wait 10");
        Assert.False(arrow);
        NoErrors();
    }

    [Fact]
    public void FishingRodCastIntoThePondCatchesAFish()
    {
        s = StartGame();
        Weapon rod = s.wc.weapons[6];
        // With fishingChance at 0 the cast catches a fish. The next fact sets it to 1 and gets a
        // miss.
        rod.fishingChance = 0;
        Equip(ItemType.FishingPole);
        Cmd("move FPSController 30 1 50");
        Fire();
        // A cast sets a fish timer of 21 to 40 s and leaves the tip collider off.
        Assert.InRange(rod.fishTimer, 21, 40);
        Assert.False(rod.fishing.tipCollider.enabled);
        // Waits out the timer plus 1.2 s. The invariant culture always gives the command a dot as
        // decimal point; for example, a timer of 25.5 gives "wait 26.7".
        Cmd("wait " + (rod.fishTimer + 1.2f).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(1, Count(ItemType.Fish));
        // After the catch the rod can fire again and is no longer pulled.
        Assert.True(rod.canFire);
        Assert.False(rod.bowIsPulled);
        Assert.Contains("You picked up a Fish", Screen());
        NoErrors();
    }

    [Fact]
    public void FishingLineIsReleasedByTouchingLandOrMovingAndAMissIsJournaled()
    {
        s = StartGame();
        Weapon rod = s.wc.weapons[6];
        Equip(ItemType.FishingPole);
        // A cast from (34, 2, 20) pulls the line and enables the tip collider after 1.1 s. Moving
        // to (34, 2, 27), over land, releases it and turns the collider off.
        Cmd("move FPSController 34 2 20");
        Fire();
        Cmd("wait 1.1");
        Assert.True(rod.bowIsPulled);
        Assert.True(rod.fishing.tipCollider.enabled);
        Cmd("move FPSController 34 2 27");
        Assert.False(rod.bowIsPulled);
        Assert.True(rod.canFire);
        Assert.False(rod.fishing.tipCollider.enabled);

        Cmd("move FPSController 30 1 50");
        Fire();
        Cmd("wait 1.1");
        // Moving the player at 1 unit per second for 0.1 s also releases the line. The velocity is
        // then zeroed so the player stands still for the next steps.
        s.player.GetComponent<Rigidbody>().velocity = Vector3.right;
        Cmd("wait 0.1");
        s.player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Assert.False(rod.bowIsPulled);
        Assert.True(rod.canFire);

        // With fishingChance at 1, waiting 41 s (past the 40 s longest timer) brings no fish, and
        // the loot journal records "Fail...".
        rod.fishingChance = 1;
        Fire();
        Cmd("wait 41");
        Assert.Equal(0, Count(ItemType.Fish));
        Assert.Contains(s.gc.lootJournal.messages, m => m.text == "Fail...");
        NoErrors();
    }

    [Fact]
    public void PickupsPayTheirRewardsAndTheTrapKillsAnAnimal()
    {
        s = StartGame();
        int money = s.pc.money;
        // Walking onto the coin pays 50 money, plays the coin sound and removes the coin.
        Cmd("move FPSController 30 1 70");
        Assert.Equal(money + 50, s.pc.money);
        Assert.True(Get("sndCoin").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("Coin"));

        var me = s.player.GetComponent<Player>();
        // Health is set to 500 so the pack's effect can be read: 500 becomes 700 within 0.2 s.
        me.health = 500;
        Cmd("move FPSController 34 1 70");
        Cmd("wait 0.2");
        Assert.Equal(700, me.health);
        Assert.False(GameObject.Find("HealthPack"));

        // Taking map part 1 moves part 2 in height, removes part 1, stores Mapa1 = 1 in
        // PlayerPrefs and shows piece 1 in the map UI.
        float y = Get("MapPart2").transform.position.y;
        Cmd("move FPSController 38 1 70");
        Assert.NotEqual(y, Get("MapPart2").transform.position.y);
        Assert.False(GameObject.Find("MapPart1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mapa1"));
        Assert.Contains("MapPieces/MapPiece1: image=MapPiece1", Screen());

        Trap trap = Find<Trap>("Trap");
        // The goat placed on the trap dies within 0.1 s. This pays 50 score and one FriedMeat,
        // turns the trap's p1 to 270° on x and plays the trap sound.
        Cmd("move Goat 46 0 70");
        Cmd("wait 0.1");
        var goat = Find<AnimalBotController>("Goat");
        Assert.False(goat._isAlive);
        Assert.Equal(50, s.gc.scores);
        Assert.Equal(1, Count(ItemType.FriedMeat));
        Assert.Equal(270, trap.p1.localEulerAngles.x, 1);
        Assert.True(Get("sndTrap").GetComponent<AudioSource>().isPlaying);
        // Both the dead goat and the trap are gone 11 s later.
        Cmd("wait 11");
        Assert.False(goat);
        Assert.False(trap);

        // After a restart, the saved Mapa1 flag keeps part 1 hidden and part 2 shown.
        Restart();
        StartGame();
        Assert.False(Get("MapPart1").activeSelf);
        Assert.True(Get("MapPart2").activeSelf);
        NoErrors();
    }

    [Fact]
    public void FlowerGrowsSetsItsPlantsLootShrinksAndGivesItsStatsWhenThePlantIsPicked()
    {
        s = StartGame();
        var flower = Find<Flower>("Flower");
        // The first loot ingredient of the FlowerBush tree, whose count the flower changes as it
        // grows.
        CraftingIngredient loot = Find<TreeController>("FlowerBush").loot.ingredients[0];
        // The count goes 1 at 10 s, 2 at 60 s and back to 1 at 160 s. Meanwhile the scale grows
        // from 0.15 to 0.2 up to 0.8 to 0.95.
        Cmd("wait 10");
        Assert.Equal(1, loot.count);
        Assert.InRange(flower.transform.localScale.x, 0.15f, 0.2f);
        Cmd("wait 50");
        Assert.Equal(2, loot.count);
        Cmd("wait 100");
        Assert.Equal(1, loot.count);
        Assert.InRange(flower.transform.localScale.x, 0.8f, 0.95f);

        // Energy is set to 50 so the pickup's gain shows. The swing costs 10 and picking adds
        // gethealthcur, with up to 3 of slack; a gain of 20 would put energy at 60 to 63.
        s.pd.energyCurrent = 50;
        Cmd("move FPSController 42 1 28.5");
        Fire();
        // The gain is read before the pickup destroys the flower.
        float gain = flower.gethealthcur;
        Cmd("wait 1.1");
        Assert.Equal(1, Count(ItemType.Flower));
        Assert.False(flower);
        Assert.InRange(s.pd.energyCurrent, 40 + gain, 43 + gain);
        NoErrors();
    }
}
