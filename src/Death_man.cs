/*
 * Kills a pedestrian when its Player health reaches zero or it touches Car_player1 or a
 * collider-tagged trigger. Death spawns a blood effect and a ragdoll, frees the spawner slot,
 * hides the HP bar, grants 10 coins and 10 XP, and destroys the pedestrian. Start fetches the
 * components and the blood prefabs from the scene's prefabmaster.
 */
using UnityEngine;

public class Death_man : MonoBehaviour
{
	public Ai_Man ai_Man;
	public GameObject man;
	public bool woman;
	public GameObject BotRagDoll;
	public SkinnedMeshRenderer meshObj;
	public Player player;
	public GameObject bloodman;
	public GameObject bloodwoman;
	void Start ()
	{
		meshObj = GetComponentInChildren<SkinnedMeshRenderer>();
		player = GetComponent<Player>();
		ai_Man = GetComponent<Ai_Man>();
		man = gameObject;
		bloodwoman = FindObjectOfType<prefabmaster>().bloodwoman;
		bloodman = FindObjectOfType<prefabmaster>().bloodman;
	}

	void Update ()
	{
		if (player.health <= 0) {
			DeathAction ();
		}
	}

	void DeathAction()
	{
		GameObject blood;
		if (woman) {
			blood = Instantiate (bloodwoman);
		} else {
			blood = Instantiate (bloodman);
		}
		// Blood appears 0.8 above the pivot, and the ragdoll faces 180 degrees with up to 5
		// degrees of random tilt on X and Z.
		blood.transform.position = new Vector3(transform.position.x, transform.position.y+0.8f, transform.position.z);
		// Lowering botNum lets Res_Man spawn a replacement.
		ai_Man.res_Man.botNum -= 1;
		GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
		GameController.Instance.scores += 10;	
		GameController.Instance.PlayerXPAdd (10);
		GameObject ragdoll = Instantiate(BotRagDoll,transform.position, Quaternion.Euler(new Vector3(Random.Range (-5f, 5f),180f,Random.Range(-5f,5f))));
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Car_player1" || other.tag == "collider") {
			DeathAction ();
		}
	}
}
