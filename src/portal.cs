/*
 * On player contact, flips the saved NuberOfIsland between 0 and 1 (a missing key reads as 0),
 * saves all items and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class portal : MonoBehaviour {

	void OnTriggerEnter (Collider col) {

		if (col.CompareTag ("Player")) {

			if (PlayerPrefs.GetInt ("NuberOfIsland") == 0) {

				PlayerPrefs.SetInt ("NuberOfIsland", 1);

			} else {

				PlayerPrefs.SetInt ("NuberOfIsland", 0);
			}
			GameObject.Find ("GameController").GetComponent<GameController> ().SaveAllItems ();
			Application.LoadLevel ("Game");
		}
	}
}
