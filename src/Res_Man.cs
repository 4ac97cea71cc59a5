/*
 * Spawner that keeps at most botMax pedestrians alive. With MakeBotArroundPlayer set, it tries to
 * spawn one every botAddDelay seconds: a random prefab, placed at distance radius from itself with
 * a random yaw. botNum counts live bots, and pedestrians lower it when they despawn or die.
 */
using UnityEngine;

public class Res_Man : MonoBehaviour
{
	private int timer;
	public int botcount;
	public int botNum;
	public int botMax;
	public int radius;
	public GameObject[] bot;
	public int[] man;
	float _t;
	public bool MakeBotArroundPlayer;
	public float botAddDelay;

	private float lifeDistance = 10f;
	void Start ()
	{
		lifeDistance = 10f;
		timer = 0;
		for (int i = 0; i < man.Length; i++) {
			man [i] = 0;
		}
	}

	void Update()
	{
		if (MakeBotArroundPlayer) {
			// _t starts at zero, so the first spawn attempt happens on the first Update.
			_t -= Time.deltaTime;
			if (_t <= 0f){_t = botAddDelay;MakeBot();}
		}
	}

	/// <summary>
	/// Does nothing once botNum reaches botMax. A new bot with Ai_Man gets this spawner as res_Man,
	/// so its removal is counted back here.
	/// </summary>
	public void MakeBot()
	{
		if (CanMakeBot ()) {
		
			botNum+=1;
			int angle = Random.Range (0, 360);
			Vector3 offset = new Vector3 (radius * Mathf.Sin (angle), 0, radius * Mathf.Cos (angle));
			GameObject newBot = Instantiate (bot[Random.Range(0,bot.Length)], transform.position + offset, Quaternion.Euler (new Vector3 (0,Random.Range (0, 360),0)));
			if(newBot.GetComponent<Ai_Man>()){newBot.GetComponent<Ai_Man> ().res_Man = this;}
		}
	}

	public bool CanMakeBot()
	{
		if (botNum >= botMax) {
			return false;
		} else {
			return true;
		}	
	}
}
