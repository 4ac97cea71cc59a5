/*
 * Hides this object's mesh and uses it as a spawn point for animal bots loaded from
 * Resources/Bots. Every GameController.botSpawn seconds CreateBot rolls a chance, requires the
 * player inside a distance ring, this point under its cap, and no bot here within 8 units. New
 * bots are parented here and recorded in this point's list and the static Bots list shared by all
 * points.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnAnimalBot : MonoBehaviour {

	public string playerObjectName = "FPSController";
	public string waterObjectName = "WaterProDaytime";

	private Transform pltr;
	private Transform wtrtr;

	public float maxInstanceDistance = 180.0f;
	public float minInstanceDistance = 70.0f;
	public int maxBotsInSpawnPoint = 7;

	public string[] prefabNames = new string[3]{"BotBoar", "BotWolf", "BotBear"};

	public string[] fishPrefabNames = new string[1]{"BotFish"};

	public string[] birdPrefabNames = new string[1]{"BotBird"};

	public float timer = 1;

	public BotTypeT botType;

	public List<GameObject> bots;
	/// <summary>
	/// Static, so it outlives scene loads; each spawn point's Start clears it.
	/// </summary>
	private static List<GameObject> _bots;
	public static List<GameObject> Bots
	{
		get
		{
			if(_bots==null)
			{
				_bots = new List<GameObject>();
			}
			return _bots;
		}
	}

	public int randomInstancePercent = 50;

	private float d;
	private float md;

	private float t;

	private GameObject g;

	private int rnd;

	// Use this for initialization
	void Start ()
	{
		Destroy (GetComponent<MeshRenderer> ());
		Destroy (GetComponent<MeshFilter> ());

		pltr = GameObject.Find (playerObjectName).transform;
		wtrtr = GameObject.Find (waterObjectName).transform;
		bots = new List<GameObject>();
		if(Bots.Count>0)
		{
			Bots.Clear();
		}

		// Points below the water object's height become fish spawns, whatever botType was set.
		var pos = transform.position;
		// try to detect if it is a fish spawn base
		if(pos.y < wtrtr.position.y)
		{
			botType = BotTypeT.Fish;
		}
	}

	void Update()
	{
		t += Time.deltaTime;
		if(t > GameController.Instance.botSpawn)
		{
			t = 0.0f;
			CreateBot( botType );
		}
	}

	void CreateBot(BotTypeT type)
	{
		
		// Integer Random.Range excludes 200, so rnd is 1 to 199; with randomInstancePercent 50, a
		// spawn proceeds 50 times in 199, about 25 percent.
		rnd = Random.Range (1, 200);
		if(rnd <= randomInstancePercent)
		{
			d = Vector3.Distance( pltr.position, transform.position );
			if (d > minInstanceDistance && d < maxInstanceDistance)
			{
				int botc = bots.Count;
				int gbotc = Bots.Count;
				if(botc < maxBotsInSpawnPoint)
				{
					// md ends as the distance to the nearest bot here, skipping ones at this exact
					// position; with no bots it stays 99999 and passes.
					md = 99999f;
					for(int i=0; i<botc; i++)
					{
						d = Vector3.Distance(bots[i].transform.position, transform.position);
						if (d > 0.001f && d < md)
						{
							md = d;
						}
					}

					if(md > 8.0f)
					{
						

						if(type == BotTypeT.Fish)
						{
							g = Instantiate( 
								Resources.Load("Bots/" + fishPrefabNames[ Random.Range(0, fishPrefabNames.Length) ]), 
								transform.position + new Vector3(0.0f, Random.Range(-2.0f, 3.0f) ,0.0f), 
								Quaternion.Euler( new Vector3(0.0f, Random.Range(0, 359), 0.0f) )
							) as GameObject;
						}
						else
							if(type == BotTypeT.Ground)
						{
							g = Instantiate( 
								Resources.Load("Bots/" + prefabNames[ Random.Range(0, prefabNames.Length) ]) , 
								transform.position + new Vector3(Random.Range(-2.0f, 2.0f), 1.0f ,Random.Range(-2.0f, 2.0f)), 
								Quaternion.Euler( new Vector3(0.0f, Random.Range(0, 359), 0.0f) )
							) as GameObject;
						}
						else
							if(type == BotTypeT.Bird)
						{
							g = Instantiate( 
								Resources.Load("Bots/" + birdPrefabNames[ Random.Range(0, birdPrefabNames.Length) ]), 
								transform.position + new Vector3(0.0f, Random.Range(5.0f, 10.0f) ,0.0f), 
								Quaternion.Euler( new Vector3(0.0f, Random.Range(0, 359), 0.0f) )
							) as GameObject;
						}
						
						g.transform.SetParent( transform );

						bots.Add (g);
						Bots.Add (g);
					}
				}
			}
		}
	}
}
