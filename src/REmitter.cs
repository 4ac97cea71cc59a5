/*
 * Plays the particle system for a random 1 to 11 seconds by default, stops it for another such
 * span, then marks ready; Holder polls every 1.5 seconds and restarts the cycle.
 */
using UnityEngine;
using System.Collections;

public class REmitter : MonoBehaviour {

	ParticleSystem pS;
	bool isReady;

	public int minSec = 1;
	public int maxSec = 12;

	void Start () {
		pS = GetComponent<ParticleSystem> ();
		StartCoroutine (Timer ());
		InvokeRepeating ("Holder", 0, 1.5f);
	}

	IEnumerator Timer()
	{
		isReady = false;
		pS.Play (true);
		yield return new WaitForSeconds (Random.Range (minSec, maxSec));

		pS.Stop (true);
		yield return new WaitForSeconds (Random.Range (minSec, maxSec));
		isReady = true;
	}

	void Holder()
	{
		if (isReady) {
			StartCoroutine (Timer ());
		}
	}
}
