/*
 * Respawns an item after it is taken: Awake links the item's LootItem back here, SetActive(false)
 * marks it taken, and Update counts down and reactivates it, later cycles adding up to
 * randomModifier seconds.
 */
using UnityEngine;

public class SpawnItems : MonoBehaviour {

	bool itemTaken;
	public GameObject itemGO;
	public bool doRespawn = true;
	public float respawnTimerBase = 90f;
	public float randomModifier = 10f;
	float _respawnTimer;

	// Use this for initialization
	void Awake () 
	{
		_respawnTimer = respawnTimerBase;
		LootItem lootItemScr = itemGO.GetComponent<LootItem>();
		if(lootItemScr != null)
		{
			lootItemScr.parentSI = this;
		}
	}

	void Update()
	{
		if(itemTaken && doRespawn)
		{
			_respawnTimer -= Time.deltaTime;
		}

		if(doRespawn && _respawnTimer <= 0)
		{
			_respawnTimer = respawnTimerBase + Random.Range(0, randomModifier);
			SetActive(true);
		}
	}

	public void SetActive(bool on)
	{
		itemGO.SetActive( on );
		itemTaken = !on;
	}
}
