/*
 * Drives an armed bot with a NavMeshAgent through the states held in state: chasing the player,
 * standing and attacking, and patrolling random ManPoint objects. GameController.Instance.status
 * chooses between chase and patrol every frame. State 1 lasts until a random roll sends the bot
 * back to chasing or the status drops. The bot's health lives in a sibling Player component that
 * is read every frame. When it falls to zero or below, Death awards score and XP, spawns a ragdoll and
 * removes the bot. aggroCount rises once when the bot starts chasing and falls when the chase
 * status drops or the bot is removed while it chases.
 */
using UnityEngine.AI;
using UnityEngine;

public class BotController : MonoBehaviour
{
	public int health;
	Transform player;
	Vector3 playerOffset;
	NavMeshAgent agent;
	/// <summary>
	/// Static initializers run in declaration order, so playerlayer (layer 8) is already set when
	/// bullet copies it.
	/// </summary>
	static LayerMask playerlayer = 1 << 8;
	static LayerMask envi = 1 << 10;
	public static LayerMask bullet = playerlayer;
	public bool IsBos = false;

	public int state = 0; //0 идти к цели, 1 атаковать на месте, 2-патруль, 3-стоять перед кемпером
	[Header("Параметры атаки")]
	public float distance2attack = 15f;
	public float distance2meleeattack = 5f;

	public WeaponController weapons;

	public GameObject[] weaponsMesh;

	public Component[] Wp;
	public GameObject WpCur;
	GameObject PrevWp;
	public float RayRange;
	public GameObject coin;
	public Animation anim;
	public Animator animator;
	public GameObject BotRagDoll;
	public GameObject sndDeath;
	public int botID;
	private float targetDistance = 2f;
	private float lifeDistance = 80f;
	public Material[] Shaders;
	public SkinnedMeshRenderer meshObj;
	private int weaponIndex;
	public float currenthealth;
	public GameObject bloodman;
	GameController gm;
	public float currentdist;
	[Header("Параметры прогулки")]
	private Vector3 target;
	public GameObject[] Point_Man;
	public Transform curr_point;
	public bool isActive = true;
	/// <summary>
	/// Set once this bot has added itself to aggroCount, so the increment happens only once per
	/// chase; cleared when patrol resumes.
	/// </summary>
	private bool oneshot = false;

	void Start()
	{
		RayRange = 15f;
		state = 0;
		// At least one object tagged ManPoint must exist; with none the array is empty and
		// indexing it throws.
		Point_Man = GameObject.FindGameObjectsWithTag("ManPoint");
		curr_point = Point_Man[Random.Range(0, Point_Man.Length)].transform;
		player = GameController.Instance.pltr;
		agent = GetComponent<NavMeshAgent>();
		playerOffset = Vector3.zero;
		currenthealth = health;
		// Above status 3 any weapon mesh may be picked; otherwise weapon 1 is used, which the
		// attack code plays as a punch.
		if (GameController.Instance.status > 3) { weaponIndex = Random.Range(0, weaponsMesh.Length); } else { weaponIndex = 1; }
		// The Player component's health is the value Update watches; this overwrites the value
		// seeded from the health field.
		currenthealth = this.GetComponent<Player>().health;
		bloodman = FindObjectOfType<prefabmaster>().bloodman;
		weapons.ChangeWeaponTo(weaponIndex);
	}

	void Update()
	{
		if (isActive)
		{
			if (GameController.Instance.status > 0)
			{
				// A bot in state 1 keeps attacking while status stays above 0, and any other state
				// is forced back to chasing.
				if (state != 1) //если недавно быт ударен, то продолжает и бить
				{
					if (!oneshot)
					{
						GameController.Instance.aggroCount++;
						oneshot = true;
					}
					state = 0; //то продолжает атаку

				}
			}
			else
			{
				// When the chase status is lost, every bot patrols, even one in the middle of an
				// attack. Clearing oneshot gives its count back and makes the next chase count it again.
				if (oneshot) { oneshot = false; GameController.Instance.aggroCount--; }
				state = 2;
			}
			if (state == 0)
			{
				// Integer Random.Range excludes the upper bound, so the chase speed is 5 or 6.
				agent.speed = Random.Range(5, 7);
				weaponsMesh[weaponIndex].SetActive(true);
				if (agent.isActiveAndEnabled)
				{
					agent.Resume();
				}
				if (agent.isActiveAndEnabled)
				{
					// A bot that is off the NavMesh cannot path, so it is removed and its aggro
					// count is given back.
					if (agent.isOnNavMesh)
						agent.SetDestination(player.position + playerOffset);
					else
					{
						GameController.Instance.aggroCount -= 1;
						Destroy(gameObject);
					}
					
				}
				
				// A Gun engages from distance2attack (15 by default); any other weapon only from
				// distance2meleeattack (5).
				if (weapons.weapons[weapons.currentWeaponId].weaponType == WeaponType.Gun)
				{
					currentdist = distance2attack;
					animator.SetFloat("Speed_f", 0.6f);
				}
				else { animator.Play("run"); currentdist = distance2meleeattack; }
				if (Vector3.Distance(transform.position, player.position) < currentdist) //Если оказался ближе того, когда может бить
				{
					// The line-of-sight check runs every tenth frame to limit raycasts.
					if (Time.frameCount % 10 == 0)
					{
						transform.LookAt(player.position);
						// Only the yaw is kept, so the bot turns toward the player without
						// tilting.
						float rotationY = transform.rotation.eulerAngles.y;
						transform.rotation = Quaternion.Euler(new Vector3(0f, rotationY, 0f));
						RaycastHit hit;
						int layerMask = playerlayer;
						Vector3 direction = player.position - transform.position;
						direction.Normalize();
						Ray ray = new Ray(transform.position, direction);
						// The ray hits only layer 8, up to 30 units; reaching a collider tagged
						// Player starts the attack.
						if (Physics.Raycast(ray, out hit, 30f, layerMask))
						{
							if (hit.collider.tag == "Player")  //RAYCAST на игрока
							{
								state = 1; //переходим в атаку
							}
						}
						// A ranged bot closer than 8 units attacks even without a clear ray.
						if (currentdist > distance2meleeattack && Vector3.Distance(transform.position, player.position) < 8f)
						{
							state = 1; //переходим в атаку
						}
					}
				}
				
			}
			if (state == 1)
			{
				// Stop halts path following; the return to chasing calls Resume again.
				agent.Stop();
				if (Time.frameCount % 3 == 0) //раз в три кадра поворот
				{
					transform.LookAt(player.position);
					float rotationY = transform.rotation.eulerAngles.y;
					transform.rotation = Quaternion.Euler(new Vector3(0f, rotationY, 0f));
					// Random.Range(0, 5) yields 0 to 4, so each checked frame fires with a 1 in 5
					// chance, about once every 15 frames.
					if (Random.Range(0, 5) == 1)
					{
						weapons.Fire();
						// The aim point is shifted from 0.5 below to 2.5 above the player's
						// position to scatter shots.
						weapons.ArtTo(player.position + new Vector3(0, (Random.Range(-0.5f, 2.5f)), 0));
						if (weapons.currentWeaponId == 0) { animator.Play("Fire_standing"); }
						if (weapons.currentWeaponId == 1) { animator.SetTrigger("punch"); }
						if (weapons.currentWeaponId == 3) { animator.Play("Fire_standing"); }
					}

					// A 1 in 60 roll on a checked frame sends the bot back to chasing, so it can
					// close in or recheck line of sight.
					if (Random.Range(0, 60) == 1)
					{
						state = 0;
						agent.Resume();
					}
				}
			}

			//патруль, возвращение на базу	
				
			if (state==2)
			{
				// Patrol speed is 2 or 3.
				agent.speed = Random.Range(2, 4);
				agent.Resume();
				animator.SetFloat("Speed_f", 0.2f);
				// Every 1000 frames a new patrol point is forced, even if the current one was not
				// reached.
				if (Time.frameCount % 1000 == 1)
				{
					//Берет точку и говорит следовать
					curr_point = Point_Man[Random.Range(0, Point_Man.Length)].transform;
					agent.SetDestination(curr_point.position);
				}
				if (agent.remainingDistance < targetDistance) //выбрать случайную точку и сделать ее текущей
				{
					curr_point = Point_Man[Random.Range(0, Point_Man.Length)].transform;
					agent.SetDestination(curr_point.position);
				}
			}
			// Every 30 frames a bot farther than 40 units from the player is removed, whatever its
			// state.
			if (Time.frameCount % 30 == 0)
			{
				if (Vector3.Distance(player.position, transform.position) > 40.0f)
				{
					if (oneshot) GameController.Instance.aggroCount -= 1;
					Destroy(gameObject);
				}
			}

			
		}
		// Runs even when isActive is false. Health of 0 or below calls Death.
		currenthealth = this.GetComponent<Player>().health;
		if (currenthealth <= 0) { Death(); }
	}

	public void Resume()
	{
	}

	public void Death()
	{
		// The roll passes on 2, 3 or 4, so the death sound spawns three times in five.
		if (Random.Range(0, 5) > 1)
		{
			Instantiate(sndDeath, transform.position, Quaternion.Euler(Vector3.zero));
			Debug.LogError("ddddddddiiiiiiiiiiiiiiiieeee");
		}
		if (oneshot) GameController.Instance.aggroCount--;
		GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
		GameController.Instance.scores += 10;
		GameController.Instance.PlayerXPAdd(10);
		isActive = false;
		DeathAction();
		animator.SetBool("Death_b", true);
		if (agent.isActiveAndEnabled) {
			agent.Stop();
		}
		// The ragdoll is turned 180 degrees and tilted up to 5 degrees on x and z, then pushed
		// along world x with an impulse of 10.
		GameObject ragdoll = Instantiate(BotRagDoll, transform.position, Quaternion.Euler(new Vector3(Random.Range(-5f, 5f), 180, Random.Range(-5f, 5f))));
		ragdoll.GetComponentInChildren<Rigidbody>().AddForce(10f, 0f, 0f, ForceMode.Impulse);
		// Deactivating stops further Update calls, so Death runs only once even though Destroy
		// takes effect at the end of the frame.
		this.gameObject.SetActive(false);
		BotRagDoll.SetActive(true);
		Destroy(gameObject);
	}

	void DeathAction()
	{
	}

	/// <summary>
	/// Anything within 10 units in the front half counts as seen with no raycast. Farther targets
	/// must lie within 15 degrees of forward and be hit by a ray of length RayRange.
	/// </summary>
	bool CanSeePlayer()
	{
		Vector3 direction = player.position - transform.position;
		if (Vector3.Angle(direction, transform.forward) < 90 && Vector3.Distance(transform.position, player.position) <= 10)
		{
			return true;
		}

		if (Vector3.Angle(direction, transform.forward) < 15)
		{
			RaycastHit hit;

			if (Physics.Raycast(transform.position, direction, out hit, RayRange))
			{
				if (hit.collider.gameObject == player)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
}
