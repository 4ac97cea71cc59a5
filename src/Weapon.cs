/*
 * Runs one weapon slot: shooting, reloading, and the timed states of melee swings, bow draws,
 * fishing casts, minigun spin and flame bursts. A WeaponController calls Fire repeatedly and
 * ReleaseBow on release. Fire starts the FireAction coroutine only when the slot is active and
 * canFire is set, and each branch clears canFire until shootDelay passes or a reload finishes,
 * which throttles the rate of fire. FireType performs the hit, swing or throw. Update runs the
 * frame-time timers, and WeaponRecharge refills magazines from backpack ammo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Weapon : MonoBehaviour
{
    public ItemType itemType;
    public Fishing fishing;
    /// <summary>
    /// Set by the fishing roll in Update and consumed on the next reel-in, where it yields one
    /// fish.
    /// </summary>
    public bool fishIsCaught = false;
    /// <summary>
    /// Compared with Random.value when the fishing wait ends: a value above it is a catch, so at
    /// 0.2 about four tries in five succeed.
    /// </summary>
    public float fishingChance = 0.2f;
    /// <summary>
    /// Seconds left in the fishing wait; Update runs the wait and the roll only while this is
    /// positive.
    /// </summary>
    public float fishTimer = 0;
    public float fishTime = 20;

    public Transform arrowPlace;
    public Object arrowPrefab;
    public GameObject arrowObject;
    public Arrow arrow;
    /// <summary>
    /// Shared by Bow and FishingRod: counts down the draw or cast, and reaching zero sets
    /// bowIsPulled.
    /// </summary>
    float bowPullTimer = 0;
    public float bowPullTime = 1;
    public bool bowIsPulled = false;
    public string[] animationStrings = new string[] { "punch", "attack1", "attack2", "attackSpear" };

    /// <summary>
    /// Seconds left in a melee swing; while positive, Update keeps wp.isAttacking raised.
    /// </summary>
    float swingTimer = 0;
    public float swingTime = 1;
    public bool swingDone = true;
    public bool canFire = true;
    /// <summary>
    /// Energy a melee swing costs; a swing needs energyCurrent strictly above it, so weight 10 with
    /// exactly 10 energy does nothing.
    /// </summary>
    public int weight = 10;

    public bool isBot = false;
    public bool hasSound = false;
    public bool isActive = false;
    public string weaponName;
    public int damage = 0;
    /// <summary>
    /// Rounds in the loaded magazine; each shot decrements it, and reaching zero starts
    /// WeaponRecharge.
    /// </summary>
    public int bulletsInMag;
    /// <summary>
    /// Spare magazines; WeaponController.SetBullet sets this to the backpack count of this weapon's
    /// ammo item, and each reload spends one.
    /// </summary>
    public int bulletsMag;
    public int bulletsMagSize;
    /// <summary>
    /// Seconds canFire stays false after each shot or swing.
    /// </summary>
    public float shootDelay;
    /// <summary>
    /// Scales the reload dip in WeaponRecharge; the whole reload waits about half this value.
    /// </summary>
    public float rechargeDelay;
    public GameObject weaponObject;
    AudioSource sound;
    public AudioClip soundFire;
    public AudioClip soundRecharge;

    public WeaponType weaponType;
    //Определяем силу, с которой будет отлетать миномет 
    public float weaponGranade_force;
    //Определяем возможность подниматься снаряду 
    public float weaponGranade_forceH;
    //Определяем вращение 
    public float weaponGranade_rotation;
    //Declare the prefab 
    public GameObject bulletPrefab;
    public float attackDistance = 100;

    public bool isFlare = false;
    public WeaponController wp;
    public PlayerController playerController;
    /// <summary>
    /// Frames left before the hit marker is hidden; each flare hit sets it to 10.
    /// </summary>
    int flareTime = 0;

    /// <summary>
    /// Largest random shift, per axis, of the gun ray's origin.
    /// </summary>
    public float OFFSET;
    /// <summary>
    /// Raised for WeaponRecharge and cleared only when a magazine is actually loaded.
    /// </summary>
    public bool recharging = false;

    //MiniGun
    public bool isMiniGun = false;
    public Transform MiniGun_gun;
    public float MiniGun_speed;
    /// <summary>
    /// Barrel spin in degrees per frame; each shot adds 1.75, and Update decays and caps it.
    /// </summary>
    float _minigunA = 0;

    //Flamethrower
    public bool fireBall = false;
    public GameObject fireP;
    float _flameTime = 0.1f;
    float _flameTimer = 0;

    public Animator animator;
    public AnimationType animationType;

    public Rigidbody playerRbody;

    /// <summary>
    /// For non-bot weapons, a FishingRod needs a parent WeaponController with a PlayerController,
    /// because its Rigidbody lookup goes through playerController.
    /// </summary>
    void Start()
    {
        sound = GetComponent<AudioSource>();
        wp = GetComponentInParent<WeaponController>();
        if (!isBot)
        {
            if (wp != null)
                playerController = wp.GetComponent<PlayerController>();
            if (weaponType == WeaponType.Bow)
                if (arrowPrefab == null)
                    arrowPrefab = Resources.Load("Prefabs/ArrowPrefab");
            if (weaponType == WeaponType.FishingRod)
                if (playerRbody == null)
                    playerRbody = playerController.GetComponent<Rigidbody>();
        }
    }

    /// <summary>
    /// Activation also switches the animator pose to this weapon's animationType; the model object
    /// follows the flag either way.
    /// </summary>
    public void SetActive(bool on)
    {
        if (on)
        {
            isActive = true;
            if (animator != null)
            {
                animator.SetTrigger("ChangeWeapon");
                animator.SetFloat("Pose", (float)animationType);
                print("Chg wp: " + animationType.ToString());
            }
        }
        else
            isActive = false;

        if (weaponObject != null)
            weaponObject.SetActive(on);
    }

    /// <summary>
    /// Called every frame while fire is held, so this gate is what limits shots to one per
    /// shootDelay.
    /// </summary>
    public void Fire()
    {
        if (isActive && canFire)
        {
            StartCoroutine("FireAction");
        }
    }

    /// <summary>
    /// The first chain is checked in order: a loaded gun, any bot weapon, then a player melee swing
    /// with enough energy. The bow and fishing blocks run independently of that chain.
    /// StartCoroutine runs this up to its first yield at once, so passes without a yield finish
    /// inside the calling Fire or ReleaseBow.
    /// </summary>
    IEnumerator FireAction()
    {
        // A player gun with an empty magazine skips this branch and does nothing until a reload
        // refills it.
        if (bulletsInMag > 0 && weaponType == WeaponType.Gun)
        {
            canFire = false;
            // Flame weapons show the particle object for _flameTime seconds with a random roll
            // about z; Update hides it afterward.
            if (fireBall)
            {
                _flameTimer = _flameTime;
                fireP.transform.Rotate(0, 0, Random.Range(0, 180));
                fireP.SetActive(true);
            }

            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            bulletsInMag--;
            // canFire stays false during this wait, so the repeated Fire calls are blocked.
            yield return new WaitForSeconds(shootDelay);
            // An empty magazine hands over to WeaponRecharge, which restores canFire only if a
            // spare magazine exists.
            if (bulletsInMag == 0)
            {
                StartCoroutine("WeaponRecharge");
                Debug.Log("recharging...");
            }
            else
                canFire = true;
        }
        else if (isBot)
        {
            // Bot weapons fire without using ammo or energy.
            canFire = false;
            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            yield return new WaitForSeconds(shootDelay);
            canFire = true;
        }
        else if (weaponType == WeaponType.Melee && playerController.playerData.energyCurrent > weight)
        {
            // The swing's energy cost is deducted after FireType opens the swing.
            canFire = false;
            if (hasSound)
            {
                sound.clip = soundFire;
                sound.Play();
            }
            FireType();
            playerController.playerData.ChangeEnergy(-weight);
            yield return new WaitForSeconds(shootDelay);
            canFire = true;
        }
        // A bow shot takes two passes. The first spawns an arrow on arrowPlace and starts the draw
        // timer. Once Update marks the draw complete, the pass started by ReleaseBow launches the
        // arrow and spends one round.
        if (weaponType == WeaponType.Bow && bulletsInMag > 0)
        {
            if (bowIsPulled)
            {
                arrow.Shoot();
                bowIsPulled = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    animator.SetTrigger("Attack");
                    // The release uses the pose one above animationType; the draw uses the base
                    // value.
                    animator.SetFloat("Pose", (float)animationType + 1);
                    print("1");
                }
                bulletsInMag--;
                yield return new WaitForSeconds(shootDelay);
                if (bulletsInMag == 0)
                {
                    StartCoroutine("WeaponRecharge");
                    Debug.Log("recharging...");
                }
                else
                    canFire = true;
            }
            else
            {
                arrowObject = Instantiate(arrowPrefab, arrowPlace.position, arrowPlace.rotation) as GameObject;
                arrowObject.transform.parent = arrowPlace;
                arrowObject.transform.localPosition = Vector3.zero;
                arrowObject.transform.localRotation = Quaternion.identity;
                arrow = arrowObject.GetComponentInChildren<Arrow>();

                // canFire stays false for the whole draw, so held input cannot spawn a second
                // arrow; only ReleaseBow continues the shot.
                canFire = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (float)animationType);
                    print("2");
                }
                bowPullTimer = bowPullTime;
            }
        }
        // The rod reuses the bow draw. The first pass casts and enables the tip collider; Update
        // later marks the cast ready and runs the fishing wait; the second pass reels in.
        if (weaponType == WeaponType.FishingRod)
        {
            if (bowIsPulled)
            {
                if (fishIsCaught)
                {

                    Debug.Log("Fish is caught!!!");
                    // A catch is delivered by adding a Fish LootItem to this object and passing it
                    // to the game controller's loot handling.
                    LootItem loot = this.gameObject.AddComponent<LootItem>();
                    loot.type = ItemType.Fish;
                    wp.gameController.LootTheItem(loot);
                    fishIsCaught = false;
                }

                bowIsPulled = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (float)animationType + 1);
                    print("3");
                }
                // Reeling in re-enables firing at once, with no shootDelay wait.
                canFire = true;
                fishing.tipCollider.enabled = false;
            }
            else
            {
                canFire = false;
                if (hasSound)
                {
                    sound.clip = soundFire;
                    sound.Play();
                }
                if (animator != null)
                {
                    animator.SetTrigger("Attack");
                    animator.SetFloat("Pose", (float)animationType);
                    print("4");
                }
                bowPullTimer = bowPullTime;
                fishing.tipCollider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Acts only after a completed draw or cast; an earlier release does nothing, so the shot waits
    /// for a later release.
    /// </summary>
    public void ReleaseBow()
    {
        if (bowIsPulled)
        {
            StartCoroutine("FireAction");
        }
    }

    /// <summary>
    /// Refills the magazine without spending a spare magazine or touching the backpack.
    /// </summary>
    public void WeaponFix()
    {
        if (bulletsMag > 0)
        {
            bulletsInMag = bulletsMagSize; if (gameObject.name == "w4") {
                Debug.LogError("bulletsInMag");
            }
        }
    }

    /// <summary>
    /// Instant reload: spends one spare magazine with no delay or animation, and removes no ammo
    /// item from the backpack.
    /// </summary>
    public void WeaponRechargeNow()
    {
        if (bulletsMag > 0)
        {
            bulletsMag--;
            canFire = true;
            bulletsInMag = bulletsMagSize;
            Debug.LogError("Recharged!!!");
        }
    }

    /// <summary>
    /// Timed reload; canFire is cleared first so Fire is blocked throughout. With no spare
    /// magazine, canFire and recharging stay as set here until another refill succeeds.
    /// </summary>
    public IEnumerator WeaponRecharge()
    {
        canFire = false;
        recharging = true;
        if (hasSound)
        {
            sound.clip = soundRecharge;
            sound.Play();
        }
        Vector3 pos = transform.localPosition;
        // Each loop steps by a tenth of rechargeDelay up to half of it, about five passes each
        // way. With rechargeDelay 2, each pass moves 0.05 units and waits 0.1 s, so about 0.5 s
        // down and 0.5 s back.
        for (float i = 0; i < rechargeDelay / 2; i += rechargeDelay / 10)
        {
            transform.localPosition += new Vector3(0, -0.05f * rechargeDelay / 2, 0);
            yield return new WaitForSeconds(rechargeDelay / 20);
        }
        for (float i = 0; i < rechargeDelay / 2; i += rechargeDelay / 10)
        {
            transform.localPosition += new Vector3(0, 0.05f * rechargeDelay / 2, 0);
            yield return new WaitForSeconds(rechargeDelay / 20);
        }
        // Restoring the saved position removes any drift left by the stepwise moves.
        transform.localPosition = pos;
        if (bulletsMag > 0)
        {
            // One backpack item of the weapon's bullettype is removed per reload, matching the
            // spare count SetBullet read from the backpack.
            InventoryBackpack.Instance.RemoveItem(ItemsSetup.Instance.itemsDictionary[itemType].bullettype);
            bulletsMag--;
            canFire = true;
            bulletsInMag = bulletsMagSize;
            recharging = false;
        }
    }

    /// <summary>
    /// Weapon timers run on Time.deltaTime and are skipped while paused or while the slot is
    /// inactive. The flare countdown below runs regardless and counts frames.
    /// </summary>
    void Update()
    {
        if (Time.timeScale > 0 && isActive)
        {
            //MiniGun
            if (isMiniGun)
            {
                // Spin decays 1.5 percent per frame and is capped at MiniGun_speed; from 10 it
                // drops to about 8.6 after ten frames without shots.
                _minigunA *= 0.985f;
                if (_minigunA > MiniGun_speed)
                    _minigunA = MiniGun_speed;

                MiniGun_gun.Rotate(0, _minigunA, 0);
            }
            //Fireball
            if (fireBall)
            {
                if (_flameTimer > 0)
                {
                    _flameTimer -= Time.deltaTime;
                    if (_flameTimer <= 0)
                        fireP.SetActive(false);
                }
            }

            // isAttacking is raised once per swing; swingDone blocks raising it again after the
            // timer expires, until FireType starts a new swing.
            if (weaponType == WeaponType.Melee)
            {
                if (swingTimer > 0)
                {
                    swingTimer -= Time.deltaTime;
                    if (!wp.isAttacking && !swingDone)
                        wp.isAttacking = true;
                }
                else
                {
                    if (wp.isAttacking)
                    {
                        wp.isAttacking = false;
                        swingDone = true;
                    }
                }
            }

            if (weaponType == WeaponType.Bow)
            {
                if (bowPullTimer > 0)
                {
                    bowPullTimer -= Time.deltaTime;
                    if (bowPullTimer <= 0)
                    {
                        bowIsPulled = true;
                    }
                }
            }

            if (weaponType == WeaponType.FishingRod)
            {
                if (bowPullTimer > 0)
                {
                    bowPullTimer -= Time.deltaTime;
                    if (bowPullTimer <= 0)
                    {
                        bowIsPulled = true;
                    }
                }

                // While the cast is ready, moving too fast cancels it with no fish; otherwise the
                // wait ends in the catch roll.
                if (bowIsPulled && fishTimer > 0)
                {
                    // A sqrMagnitude of 0.1 is a speed of about 0.32 units per second.
                    if (playerRbody.velocity.sqrMagnitude > 0.1f)
                    {
                        fishIsCaught = false;
                        ReleaseBow();
                    }
                    fishTimer -= Time.deltaTime;
                    if (fishTimer <= 0)
                    {
                        // A failed roll is logged to the loot journal; either way the rod is
                        // reeled in.
                        if (Random.value > fishingChance)
                            fishIsCaught = true;
                        else
                            GameController.Instance.lootJournal.AddText("Fail...");
                        ReleaseBow();
                    }
                }
            }
        }

        // The hit marker disappears about ten frames after the last hit that set flareTime.
        if (isFlare)
        {
            if (flareTime > 0)
            {
                flareTime--;
            }
            else
            {
                if (wp.fireFlare.activeSelf)
                {
                    wp.fireFlare.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Performs one attack and fires the animator's Attack trigger when there is an animator. Gun
    /// casts a ray, Melee opens a swing, and Grenade throws a physics body.
    /// </summary>
    private void FireType()
    {
        if (animator != null)
        {
            animator.SetTrigger("Attack");
            animator.SetFloat("Pose", (float)animationType);
        }
        if (weaponType == WeaponType.Gun)
        {
            if (isMiniGun)
                _minigunA += 1.75f;

            // Each axis gets an independent offset in [-OFFSET, OFFSET]; only the origin moves,
            // while the direction stays forward.
            float coordinateX = UnityEngine.Random.Range(-1f, 1f) * OFFSET;
            float coordinateY = UnityEngine.Random.Range(-1f, 1f) * OFFSET;
            float coordinateZ = UnityEngine.Random.Range(-1f, 1f) * OFFSET;

            Vector3 offset = new Vector3(coordinateX, coordinateY, coordinateZ);

            // The ray starts 0.25 units ahead of the weapon plus the offset, and reaches
            // attackDistance units.
            Ray ray = new Ray(transform.position + transform.forward * 0.25f + offset, transform.forward);
            RaycastHit rayhit;
            if (Physics.Raycast(ray, out rayhit, attackDistance))
            {
                Debug.DrawLine(ray.origin, rayhit.point, new Color(1, 0, 0), 0.1f);
                // For bots the else pairs with the Player test, so a bot hitting anything else
                // only moves the flare marker, if this is the flare weapon.
                if (isBot)
                    if (rayhit.collider.tag == "Player")
                        rayhit.transform.GetComponent<PlayerController>().GetHit(Random.Range(damage / 2, damage));
                    else
                        if (isFlare)
                    {
                        flareTime = 10;
                        if (!wp.fireFlare.activeSelf)
                        {
                            wp.fireFlare.SetActive(true);
                        }
                        wp.fireFlare.transform.position = rayhit.point;
                    }
                // Player shots test the Animal tag, then bot, then the flare marker. Damage is
                // Random.Range(damage / 2, damage) on ints, whose upper bound is exclusive, so
                // damage 10 gives 5 to 9.
                if (!isBot)
                    if (rayhit.collider.tag == "Animal")
                    {
                        AnimalBotController animal = rayhit.transform.GetComponent<AnimalBotController>();
                        animal.GetHit(Random.Range(damage / 2, damage));
                    }
                    else
                        if (rayhit.collider.tag == "bot")
                    {
                        Player bot = rayhit.transform.GetComponent<Player>();
                        bot.health -= (Random.Range(damage / 2, damage));
                        // Hitting a bot raises agression and shows the shared health bar with that
                        // bot's max and current health.
                        GameController.Instance.agression++;
                        GameController.Instance.playerData.barHPobj.gameObject.SetActive(true);
                        GameController.Instance.playerData.barHPobj.SetMax(bot.maxhealth);
                        GameController.Instance.playerData.barHPobj.SetCurrent(bot.health);
                        GameController.Instance.playerData.barHPobj.Activebar(4);
                    }
                    else
                        if (isFlare)
                    {
                        flareTime = 10;
                        if (!wp.fireFlare.activeSelf)
                        {
                            wp.fireFlare.SetActive(true);
                        }
                        wp.fireFlare.transform.position = rayhit.point;
                    }
            }
        }
        else if (weaponType == WeaponType.Melee)
        {
            // Melee enables the controller's meleeTrigger and starts the swing timer that Update
            // uses to raise isAttacking.
            wp.meleeTrigger.enabled = true;
            swingTimer = swingTime;
            swingDone = false;
        }
        else if (weaponType == WeaponType.Grenade)
        {
            // The grenade spawns 1 unit ahead and is pushed forward by weaponGranade_force plus
            // upward by half of weaponGranade_forceH.
            Debug.Log("granade");

            //Create the granade 
            GameObject granade = Instantiate(
                        bulletPrefab, transform.position + transform.forward * 1f, transform.rotation);
            //Определяем силу 
            granade.GetComponent<Rigidbody>().AddForce(
                    transform.forward * weaponGranade_force + new Vector3(0, 0.5f, 0) * weaponGranade_forceH);
            // The tag is set for bot and player throws alike; WGranade's collision handler keys
            // its vehicle effects on it.
            granade.tag = "PlayerBullet";
            // Определяем вращение 
            if (weaponGranade_rotation != 0)
            {
                // Random torque in [-rotation, rotation] per axis is added only when
                // weaponGranade_rotation is nonzero.
                float rotX = Random.Range(-1f, 1f) * weaponGranade_rotation;
                float rotY = Random.Range(-1f, 1f) * weaponGranade_rotation;
                float rotZ = Random.Range(-1f, 1f) * weaponGranade_rotation;

                granade.GetComponent<Rigidbody>().AddTorque(new Vector3(rotX, rotY, rotZ));
            }
            // Делаем так, чтобы гранаты смотрели вперед
            granade.transform.LookAt(transform.forward * 5 + transform.position);
            if (!isBot)
                granade.GetComponent<WGranade>().byPlayer = true;
        }
    }
}
