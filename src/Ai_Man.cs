/*
 * Pedestrian that walks a NavMesh between objects tagged ManPoint and reports back to its Res_Man
 * spawner. If Start finds the agent off the NavMesh, it lowers the spawner's count, asks it for a
 * replacement and destroys itself. Each frame its speed follows GameController.status and it
 * retargets on a schedule. It removes itself once it is farther than lifeDistance from the
 * spawner.
 */
using UnityEngine;
using UnityEngine.AI;

public class Ai_Man : MonoBehaviour
{
	public Res_Man res_Man;
	public int i;
	public float speedMove = 0.1f;
	private NavMeshAgent controller;
	private Animator animator;
	private Animation anim;
	private float targetDistance = 2f; 
	private float lifeDistance = 80f;
	private bool move;
	private Vector3 target;
	public GameObject[] Point_Man;
	public Transform curr_point;

	void Start ()
	{
		target = Vector3.zero;
		move = false;
		animator = transform.GetComponent<Animator> ();
		controller = transform.GetComponent<NavMeshAgent> (); 
		speedMove = Random.Range (0.02f, 0.05f);
		targetDistance = 2f;
		lifeDistance = 80f;
		Point_Man = GameObject.FindGameObjectsWithTag("ManPoint");
		curr_point = Point_Man [Random.Range(0,Point_Man.Length)].transform;
		if(controller.isOnNavMesh){controller.SetDestination(curr_point.position);}
		animator.SetFloat("speed",0.1f);
		if (!controller.isOnNavMesh) {
			res_Man.botNum -= 1;
			res_Man.MakeBot();
			Destroy (gameObject);
		}
	}
	
	void Update ()
	{
		// A status above zero makes it run (speed 5, animation 0.6); otherwise it walks at 1.2.
		if (GameController.Instance.status > 0) {
			animator.SetFloat ("speed", 0.6f);
			controller.speed = 5f;
		}  else {
			animator.SetFloat ("speed", 0.1f);
			controller.speed = 1.2f;
		}
		// Retargets on frames 1, 501, 1001 and so on. All pedestrians use the global frame count,
		// so they retarget on the same frame.
		if (Time.frameCount%500 == 1) {
			curr_point = Point_Man [Random.Range (0, Point_Man.Length)].transform;
			controller.SetDestination (curr_point.position);
		}
		// Speed is set again at the top of each Update, so the stop lasts only while the agent
		// stays within 2 units.
		if (controller.remainingDistance < targetDistance) {
			animator.SetFloat ("speed", 0f);
			controller.speed = 0f;
		}
		float distance = (res_Man.transform.position - transform.position).magnitude;
		// Beyond 80 units it despawns and frees its botNum slot, so the spawner can make another.
		if (distance > lifeDistance) 
		{ 
			res_Man.botNum -= 1;
			Destroy (gameObject);
		}

	}

}
