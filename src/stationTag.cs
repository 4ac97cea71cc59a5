/*
 * Shows the station button while a Castle-tagged collider is inside this trigger and hides it when
 * that collider leaves.
 */
using UnityEngine;

public class stationTag : MonoBehaviour {

	public float timeLeft = 5.0f;

	void OnTriggerEnter(Collider col){

		if (col.gameObject.CompareTag ("Castle")) {

			GameController.Instance.btnStation.SetActive (true);
		}

	}

	void OnTriggerExit(Collider col){

		if (col.gameObject.CompareTag ("Castle")) {

			GameController.Instance.btnStation.SetActive (false);
		}

	}
}
