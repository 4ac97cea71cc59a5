/*
 * Moves this station to a random GameController.stations entry chosen by Count: 1 picks 0 to 2, 2
 * picks 3 to 5, 3 picks 6 to 8; any other value gives 0. Saved PS1 coordinates override it.
 */
using UnityEngine;

public class TransformStation : MonoBehaviour {


	public int Count;
	public float timeLeft = 5.0f;
	// Use this for initialization
	void Start () {

		// Destroy takes effect after Start returns, so the placement below still runs.
		if ( PlayerPrefs.HasKey ("ST1D")) {

			if (PlayerPrefs.GetInt ("ST1D") == 1) {

				Destroy (this.gameObject);

			}
		
		}

		int index = 0;
		int start = 0;
		int finish =0;

		if (Count == 1) {// 1 point

			start = 0;
			finish = 2;

		}
		if (Count == 2) {// 2 point

			start = 3;
			finish = 5;

		}
		if (Count == 3) {// 3 point

			start = 6;
			finish = 8;

		}
		index = Random.Range(start,finish + 1);
		transform.position = GameController.Instance.stations[index].transform.position;

		if (PlayerPrefs.HasKey ("PS1X") && PlayerPrefs.HasKey ("PS1Y") && PlayerPrefs.HasKey ("PS1Z")) {
			Debug.Log("Load ST1 from PP");
			transform.position = new Vector3 (
				PlayerPrefs.GetInt ("PS1X"), 
				PlayerPrefs.GetInt ("PS1Y"), 
				PlayerPrefs.GetInt ("PS1Z"));
		}

		Debug.Log("###########POSITION"+index);
	}
}
