/*
 * Drives an enemy bot as a small state machine. In state 0 it walks through a NavMeshAgent toward
 * the player plus a random offset, and switches to state 1 when a forward ray within 15 units hits
 * an object tagged Player. In state 1 it stops, faces the player, fires at random moments with
 * jittered aim, and randomly returns to state 0. The GameController's botNum counter is raised in
 * Start and lowered once, either when the bot is more than 35 units away and despawns, or on
 * Death, which also leaves a coin, a ragdoll and sometimes a death sound.
 */
using UnityEngine;
using UnityEngine.AI;

public class ShootingBotController : MonoBehaviour
{
    public int health;
    /// <summary>
    /// Found by the object name FPSController in Start.
    /// </summary>
    Transform player;
    /// <summary>
    /// A random horizontal offset of up to ±3 units on x and z, re-rolled every 80 frames, so bots
    /// head to different points around the player.
    /// </summary>
    Vector3 playerOffset;
    NavMeshAgent agent;
    public bool isActive = true;
    /// <summary>
    /// 0 = chase, 1 = shoot, 2 = switch to shoot.
    /// </summary>
    public int state;
    public WeaponController weapons;
    public GameObject[] weaponsMesh;
    public GameObject coin;

    public Animation anim;

    public Animator animator;
    public Animator animatorW;

    public GameObject BotRagDoll;
    public GameObject sndDeath;
    public int botID;
	/// <summary>
	/// An integer from 0 to 3, because the integer Random.Range excludes its upper bound. It
	/// indexes weaponsMesh and is the weapon chosen after each shot.
	/// </summary>
	int weaponIndex;
    public Material[] Shaders;
    public SkinnedMeshRenderer meshObj;

    // Use this for initialization
    void Start()
    {
        // The chosen material is later copied onto the ragdoll, so the corpse matches the living
        // bot.
        meshObj.material = Shaders[Random.Range(0, Shaders.Length)];
        GameObject.Find("GameController").GetComponent<GameController>().botNum += 1;
        player = GameObject.Find("FPSController").transform;
        agent = GetComponent<NavMeshAgent>();
        playerOffset = Vector3.zero;
        state = 0;
		weaponIndex = Random.Range (0, 4);
    }
    // Update is called once per frame
    void Update()
    {
       
        if (isActive)
        {
            if (state == 0)
            {
 
            // While chasing, every frame switches the weapon to zero and shows the carried weapon
            // mesh. The shooting state hides that mesh again.
            weapons.ChangeWeaponToZERO();
			weaponsMesh[weaponIndex].SetActive(true);

                animator.SetInteger("WeaponType_int", 0);
                animator.SetFloat("Speed_f", 0.6f);

                animatorW.SetInteger("WeaponType_int", 0);
                animator.SetBool("Shoot_b", false);
                animatorW.SetBool("Shoot_b", false);
                    animator.Play("Walking");
                if (agent.isActiveAndEnabled)
                        agent.Resume();
                if (agent.isActiveAndEnabled && agent.isOnNavMesh)
                {
                    agent.SetDestination(player.position + playerOffset);                
                }


                // The sight check runs only within 15 units and on every tenth frame.
                if(Vector3.Distance(transform.position,player.position)<15)
                if(Time.frameCount%10==0)
                    {
                        float lastY;
                        // The bot looks at the player and then keeps only the Y angle, so it turns
                        // on the spot without tilting.
                        transform.LookAt(player.position);
                        lastY = transform.rotation.eulerAngles.y;
                        transform.rotation = Quaternion.Euler(new Vector3(0, lastY, 0));
                        RaycastHit hit;
                        Ray hisRay = new Ray(transform.position, transform.forward);
                        // The ray starts at the bot's pivot and only the first collider counts, so
                        // any obstacle in between blocks the switch to shooting.
                        if (Physics.Raycast(hisRay, out hit))
                        {
                            if (hit.collider.tag == "Player")
                                state = 1;
                        }
                    }
                if(Time.frameCount % 80 == 0)
                    {
                        float r = 3f;
                        playerOffset = new Vector3(Random.Range(-1f,1f)*r, 0,Random.Range(-1f,1f)*r);
                    }
                }

            // This check follows the state 0 block in the same Update, so a bot that spots the
            // player starts shooting in that same frame.
            if (state == 1)
            {
                animator.SetFloat("Speed_f", 0);
                agent.Stop();
                // Every third frame the bot turns to face the player. It then fires on a 1-in-5
                // roll (0 to 4), so on average about one shot every 15 frames.
                if (Time.frameCount % 3 == 0)
                {
                    transform.LookAt(player.position);
                    float lastY = transform.rotation.eulerAngles.y;
                    transform.rotation = Quaternion.Euler(new Vector3(0, lastY, 0));

                    if (Random.Range(0, 5) == 1)
                        {


                        // Each axis of the aim point is offset by up to ±0.5 units.
                        weapons.ArtTo(player.position +new Vector3( Random.Range(-0.5f, 0.5f),Random.Range(-0.5f,0.5f),Random.Range(-0.5f,0.5f)));
                        weapons.Fire();
						weaponsMesh[weaponIndex].SetActive(false);
                            // The current weapon id sets WeaponType_int on both animators: 0→1,
                            // 1→2, 2→9, 3→4. Other ids leave the last value in place.
                            if (weapons.currentWeaponId == 0)
                            {
                                animator.SetInteger("WeaponType_int", 1);
                                animator.SetBool("Shoot_b", true);
                                animatorW.SetInteger("WeaponType_int", 1);
                                animatorW.SetBool("Shoot_b", true);
                            }
                            if (weapons.currentWeaponId == 1)
                            {
                                animator.SetInteger("WeaponType_int", 2);
                                animator.SetBool("Shoot_b", true);
                                animatorW.SetInteger("WeaponType_int", 2);
								animatorW.SetBool("Shoot_b", true);
                            }
                            if (weapons.currentWeaponId == 2)
                            {
                                animator.SetInteger("WeaponType_int", 9);
                                animator.SetBool("Shoot_b", true);
                                animatorW.SetInteger("WeaponType_int", 9);
                                animatorW.SetBool("Shoot_b", true);
                            }
                            if (weapons.currentWeaponId == 3)
                            {
                                animator.SetInteger("WeaponType_int", 4);
                                animator.SetBool("Shoot_b", true);
                                animatorW.SetInteger("WeaponType_int", 4);
                                animatorW.SetBool("Shoot_b", true);
                            }
							// Fire uses whichever weapon is current when it is called; this switch
							// only affects the next shot.
							weapons.ChangeWeaponTo(weaponIndex);
                    }
            
                    // This is a 1-in-30 roll on each third frame to go back to chasing, which also
                    // restarts the agent.
                    if (Random.Range(0, 30) == 1)
                            {
                                animator.SetFloat("Speed_f", 0.6f);
                                state = 0;
                                agent.Resume();
                            }

                }
            }
            // State 1 has already run by this point, so a bot put into state 2 starts shooting in
            // the next frame.
            if (state == 2)
            {
                state = 1;
            }

            // Every 30 frames, a bot more than 35 units from the player lowers botNum and removes
            // itself.
            if (Time.frameCount % 30 == 0)
                if (Vector3.Distance(player.position, transform.position) > 35)
                {
                    GameObject.Find("GameController").GetComponent<GameController>().botNum -= 1;
                    Destroy(transform.gameObject);
                }
        }//is aktive chesk

    }

    public void Resume()
    {
    }

	public void Death()
	{
		// Random.Range(0, 5) > 1 holds for 2, 3 and 4, so the death sound spawns 3 times in 5.
		if (Random.Range (0, 5) > 1) {
			Instantiate(sndDeath,transform.position,Quaternion.Euler(new Vector3()));
			Debug.LogError ("ddddddddiiiiiiiiiiiiiiiieeee");
		}
		GameObject.Find ("GameController").GetComponent<GameController> ().botNum -= 1;
		isActive = false;
		// Destroy inside DeathAction takes effect only at the end of the frame, so the animator,
		// agent and meshObj used below are still there.
		DeathAction ();
		animator.SetBool ("Death_b", true);
		if (agent.isActiveAndEnabled) {
			agent.Stop ();
		}
		// The ragdoll is turned 180 degrees in yaw, with up to ±5 degrees of random tilt on x and
		// z.
		GameObject ragdoll = Instantiate (BotRagDoll ,transform.position, Quaternion.Euler (new Vector3 (Random.Range (-5f, 5f), 180, Random.Range (-5f, 5f))));
		ragdoll.GetComponent<MaterialChanger> ().ChandeMaterial (meshObj.material);
	}


    private void DeathAction()
    {
		// The coin spawns half a unit above the bot's pivot.
		Instantiate (coin, transform.position + new Vector3 (0, 0.5f, 0), Quaternion.Euler(new Vector3()));
		Debug.LogWarning ("kill bot");
        Debug.LogWarning("delete bot");
        Destroy(transform.gameObject);
    }

}
