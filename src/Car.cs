/*
 * Moves a car along a graph of WP waypoints with a NavMeshAgent. When cop is set and
 * GameController status is above 0, the car chases res_Car with siren and flashing lights. Within
 * 30 units it races toward the target, slows between 10 and 15 units, and stops under 10 to spawn
 * one officer prefab. The Player component on the car supplies the health that triggers the
 * explosion and score award. aggroCount rises once per chase and falls when the officer spawns
 * (the car still chasing counts again), when the chase ends, or when a counted car is destroyed;
 * every destroyed car also lowers spawnbot.countbot.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
	public Transform current_wp;
	public bool inBrakeZone = false;
	public bool inPlayerZone = false;
	private Transform tr;
	public NavMeshAgent agent;
	private float lifeDistance = 40.0f;
	public Transform res_Car;
	public int i = 0;
	public float rotationSpeed = 10f;
	public float speedMove = 0.1f;
	public float speedRotation = 0;
	public GameObject car;
	public Vector3 target;
	public Vector3 target2;
	public float meleeRange = 3f;
	public int health = 0; //собственное здоровье

	private float distance;
	private Vector3 direction;
	public spawnbotonwp spawnbot;
	void Start()
	{
		this.player = GetComponent<Player>();
		this.agent = GetComponent<NavMeshAgent>();
		// Turning the agent off and on again makes it bind anew to the NavMesh where the car was
		// spawned.
		agent.enabled = false;
		agent.enabled = true;
		agent.updateRotation = true;
		tr = transform;
		// An agent with no allowed areas cannot move, so the car is removed at once.
		if(agent.areaMask == 0)
		{
			Destroy(this.gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Each contact with an object named collider takes 3 from the health field. Destruction is
		// decided by player.health, not by this field.
		if (other.name == "collider")
		{
			health -= 3;
		}
		if (other.tag == "Player")
		{
			// Touching the player deals 10 damage through the player controller.
			GameController.Instance.playerController.GetHit(10);
		}
	}

	void CloserWP()
	{
		//ищет ближнюю точку и идет к ней
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("WP");
		// Starts at 9990 so any waypoint nearer than that replaces current_wp; with no WP objects,
		// current_wp stays as it was.
		float distance = 9990;
		for (int i = 0; i < gos.Length; i++)
		{
			if (Vector3.Distance(gos[i].transform.position, gameObject.transform.position) < distance)
			{
				distance = Vector3.Distance(gos[i].transform.position, gameObject.transform.position);
				current_wp = gos[i].transform;

			}
		}
		agent.SetDestination(current_wp.position);
	}

	bool IsInMeleeRangeOf(Transform target)
	{
		float distance = Vector3.Distance(transform.position, target.position);
		return (distance < meleeRange);
	}

	void MoveTowards(Transform target)
	{
		agent.SetDestination(target.position);
	}

	void RotateTowards(Transform target)
	{
		Vector3 targetDir = (target.position - transform.position).normalized;
		Quaternion targetRot = Quaternion.LookRotation(targetDir);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * rotationSpeed);
	}

	/// <summary>
	/// Counted up once per FixedUpdate step and read by the light flasher in Update.
	/// </summary>
	int migalka_t = 0;
	private bool oneshot = false;
	private void FixedUpdate()
	{
		migalka_t++;
	}
	public AudioSource migalka_sound;
	public GameObject migalka_red, migalka_blue;
	public Player player;
	public bool cop;
	public GameObject prefab;
	public bool spawncop = false;
	private void next_wp()
	{
		// The player zone stops the car and takes priority over the brake zone (speed 4);
		// otherwise the speed is 8.
		if (inPlayerZone)
		{
			agent.speed = 0;
		}
		else if (inBrakeZone)
		{
			agent.speed = 4;
		}
		else
		{
			agent.speed = 8;
		}
		//если дошел до точки и у точки есть дальнейшие точки маршрута 
		if (agent.isOnNavMesh && agent.remainingDistance < 5 && current_wp.GetComponent<WP>().next_wps.Count > 0)
		{
			// Within 5 units of current_wp, a random entry of its next_wps becomes the
			// destination. A waypoint with no successors leaves the car heading to it.
			int i = Random.Range(0, current_wp.GetComponent<WP>().next_wps.Count);
			//назначаем случайную следующую точку из списка
			current_wp = current_wp.GetComponent<WP>().next_wps[i].transform;
			agent.SetDestination(current_wp.position);
		}
	}

	public float tt;
	/// <summary>
	/// Hides the HP bar, adds 10 score and 10 XP, spawns the explosion at the car's position and
	/// destroys the car, which runs OnDestroy.
	/// </summary>
	void DeathAction()
	{
		GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
		GameController.Instance.scores += 10;
		GameController.Instance.PlayerXPAdd(10);
		//Анимация взрыва.
		GameObject explosion = Instantiate(GameController.Instance.explosion);
		explosion.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		Destroy(this.gameObject);
	}
	public GameObject carspawnprefab;
	
	void OnDestroy()
	{
        // Only a cop still counted in aggroCount gives its count back; spawnbot.countbot is
        // lowered for every car, so spawnbot must be assigned.
        if (cop && oneshot)
        {
			GameController.Instance.aggroCount--;
        }		
		
		spawnbot.countbot--;
	}

	void Update()
	{
		
			// Nothing runs while timeScale is 0, so a paused game freezes chase and waypoint
			// logic.
			if (Time.timeScale > 0)
            {
				//Считаем растояние от машины
				direction = res_Car.transform.position - transform.position;
				// distance is the gap to res_Car and drives every chase threshold below.
				distance = direction.magnitude;
				//запускаем процесс уничтожения
				if (player.health <= 0)
				{
					DeathAction();
				}
				if (!agent.isOnNavMesh)
				{
					Destroy(this.gameObject);
				}

				if (cop)//идем к игроку с маячком
				{
					if (GameController.Instance.status > 0)
					{
						if (distance < 30)
						{
							if (!oneshot)
							{
								oneshot = true;
								GameController.Instance.aggroCount++;
							}
							// -1 sets every area bit, so the chasing car may use any NavMesh area,
							// not just its starting mask.
							agent.areaMask = -1;
							agent.speed = 20;
							// The target keeps the car's own height, so only the horizontal
							// position of res_Car is followed.
							target = new Vector3(res_Car.transform.position.x, transform.position.y, res_Car.transform.position.z);
							if (!migalka_sound.isPlaying) { migalka_sound.Play(); }
							agent.SetDestination(target);
							agent.Resume();
							agent.stoppingDistance = 4;
							agent.autoTraverseOffMeshLink = true;
							// At 5 the red light shows; at 10 or above blue shows and the counter
							// resets, so the lights swap about every five physics steps.
							if (migalka_t == 5)
							{
								migalka_red.SetActive(true); migalka_blue.SetActive(false);
							}
							else if (migalka_t >= 10)
							{
								migalka_red.SetActive(false); migalka_blue.SetActive(true); migalka_t = 0;
							}
							// Between 10 and 15 units the car creeps at speed 1; at exactly 10 or
							// 15 the speed of 20 set above stays.
							if (distance < 15 && distance > 10) { agent.speed = 1; }
							if (distance < 10)
							{
								agent.velocity = Vector3.zero;
								agent.Stop();
								//спавним копа
								if (!spawncop)
								{
									// Integer Random.Range gives offsets from -5 to 4 on x and z,
									// and spawncop limits each car to one officer.
									Instantiate(prefab, gameObject.transform.position + new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)), Quaternion.identity);
									GameController.Instance.aggroCount--;
									oneshot = false;
									spawncop = true;
								}
							}
						}
						else
						{
							if (migalka_sound.isPlaying) { migalka_sound.Stop(); }
							next_wp();
							// Leaving the 30-unit radius gives back the aggro count and resumes
							// the agent that was stopped during the chase.
							if (oneshot)
							{
								GameController.Instance.aggroCount--;
								agent.Resume();
								oneshot = false;
							}
						}
					} else
                    {
						// Without chase status, oneshot is not cleared here, so OnDestroy still
						// gives back a count the car still holds.
						if (migalka_sound.isPlaying) { migalka_sound.Stop(); }
						next_wp();
						agent.Resume();
					}
					}
				else next_wp();
				
				
			}
		
	}
}
