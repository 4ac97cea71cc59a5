/*
 * A one-shot trap: the first Animal-tagged collider to enter gets zero health, then the trap
 * sounds, pops up, rotates both jaws and destroys itself after life seconds.
 */
using UnityEngine;

public class Trap : MonoBehaviour {

	public Transform p1;
	public Transform p2;
	public float life = 10;

	bool sprung = false;

	// Update is called once per frame
	void Update () {

		if (sprung) {

			life -= Time.deltaTime;


			if (life < 0) {

				Destroy (this.gameObject);

			}
		}
	}

	void OnTriggerEnter (Collider col) {
		
		if (!sprung && col.CompareTag ("Animal")) {
			col.GetComponent<AnimalBotController>().healthCurrent = 0;

			GameObject.Find ("sndTrap").GetComponent<AudioSource> ().Play ();
			GetComponent<Rigidbody>().AddForce (0,60,0);
			p1.Rotate (-90, 0, 0);
			p2.Rotate (90, 0, 0);
			sprung = true;

		}
	}



}
