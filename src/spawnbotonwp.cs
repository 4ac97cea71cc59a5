/*
 * Spawns car prefabs loaded from Resources at child waypoints up to maxbot: a randomized fill at
 * start, then every 100 frames a cull of cars beyond HightDist and a top-up at waypoints between
 * lowDist and HightDist from res_car. Each car starts near a waypoint, faces a random next
 * waypoint and gets a reference back to this spawner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class spawnbotonwp : MonoBehaviour {
	public static Object[] _carAIs;
	public int maxbot;
	public int countbot;
	public WP[] WP;
	public Transform CurrWp;
	public int RandomCount;
	public Transform res_car;
	public float lowDist;
	public float HightDist;
	public List<Car> carmass;

	public static Object[] carAIs
	{
		get
		{
			if (_carAIs == null)
			{
				_carAIs = Resources.LoadAll("Car/");
			}

			return _carAIs;
		}
	}


	void Start () {
		// GetComponentsInChildren includes a WP on this object itself; the loops below start at
		// index 1, so the first entry never spawns a car.
		WP = transform.gameObject.GetComponentsInChildren<WP> ();

		while (countbot < maxbot) {
			for (int i = 1; i < WP.Length; i++) {
				// Integer Random.Range excludes its maximum, so each waypoint spawns with chance
				// one in RandomCount; with RandomCount of 1 none ever spawn.
				if (maxbot > countbot && Random.Range (0, RandomCount) == 1) {
					var dist = (WP [i].transform.position - res_car.transform.position).magnitude;

					if(lowDist < dist){//если машина нас не видит
						int CarIndex = (int)Mathf.Round (Random.Range (0, carAIs.Length));
						if (CarIndex > carAIs.Length)
							CarIndex = carAIs.Length - 1;
						GameObject car = Instantiate (carAIs [CarIndex]) as GameObject;

						car.name = "Car_player1";
						car.transform.position = new Vector3 (Random.Range (WP [i].transform.position.x - 0.5f, WP [i].transform.position.x + 0.5f), WP [i].transform.position.y, Random.Range (WP [i].transform.position.z - 0.5f, WP [i].transform.position.z + 0.5f));

						WP wp = WP [i].GetComponent<WP> ();

						Car carAI = car.GetComponent<Car>();
						// Each spawn waypoint needs at least one next_wps entry; the car aims at a
						// randomly chosen one while its NavMeshAgent is first sent to the spawn
						// waypoint.
						int nextIndex = Random.Range (0, wp.next_wps.Count);
						carAI.target = wp.next_wps [nextIndex].transform.position;
						carAI.res_Car = res_car;
						carAI.gameObject.transform.LookAt(wp.next_wps [nextIndex].transform);
						carAI.current_wp = wp.transform;
						carAI.agent = carAI.GetComponent<NavMeshAgent>();
						carAI.agent.SetDestination(wp.transform.position);
						carAI.spawnbot = this;

						countbot++;
					}
				}}
			// Returns only if no car has been spawned at all after a pass; once any car exists,
			// passes repeat until countbot reaches maxbot.
			if (countbot == 0)
				return;

		}
	}
	void DestroyFarCars()
	{
		// Scans every Car in the scene, not only those this spawner created.
		Car[] car = FindObjectsOfType<Car>();
		for (int i = 0; i < car.Length; i++)
		{

			var dist = (car[i].transform.position - res_car.transform.position).magnitude;
			if (dist > HightDist)
			{
				Destroy(car[i].gameObject);
			}
		}
	}
	void Update () {
		// Runs on frames 1, 101, 201 and so on.
		if (Time.frameCount % 100 == 1)
			
		{
			DestroyFarCars();
			for (int i = 1; i < WP.Length; i++)
			{
				if (maxbot > countbot )
				{
					var dist = (WP[i].transform.position - res_car.transform.position).magnitude;//если машина нас не видит

					if (lowDist < dist && dist < HightDist)
					{
						int CarIndex = (int)Mathf.Round(Random.Range(0, carAIs.Length));
						if (CarIndex > carAIs.Length)
							CarIndex = carAIs.Length - 1;
						GameObject car = Instantiate(carAIs[CarIndex]) as GameObject;

						car.name = "Car_player1";
						car.transform.position = new Vector3(Random.Range(WP[i].transform.position.x - 0.5f, WP[i].transform.position.x + 0.5f), WP[i].transform.position.y, Random.Range(WP[i].transform.position.z - 0.5f, WP[i].transform.position.z + 0.5f));

						WP wp = WP[i].GetComponent<WP>();

						Car carAI = car.GetComponent<Car>();
						int nextIndex = Random.Range(0, wp.next_wps.Count);
						carAI.target = wp.next_wps[nextIndex].transform.position;
						carAI.res_Car = res_car;
						carAI.gameObject.transform.LookAt(wp.next_wps[nextIndex].transform);
						carAI.current_wp = wp.transform;
						carAI.agent = carAI.GetComponent<NavMeshAgent>();
						carAI.agent.SetDestination(wp.transform.position);
						carAI.spawnbot = this;

						countbot++;
					}
				}
				else {
					return;
				}

			}
		}
	}
}
