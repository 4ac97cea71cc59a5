/*
 * Same placement as TransformStation without the ST1D check, with saved PS2 coordinates overriding
 * the random station.
 */
using UnityEngine;

public class TransformStation1 : MonoBehaviour {


	public int Count;
	public float timeLeft = 5.0f;
	// Use this for initialization
	void Start () {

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
		// finish + 1 because integer Random.Range excludes its upper bound.
		index = Random.Range(start,finish + 1);
		transform.position = GameController.Instance.stations[index].transform.position;

		if (PlayerPrefs.HasKey ("PS2X") && PlayerPrefs.HasKey ("PS2Y") && PlayerPrefs.HasKey ("PS2Z")) {

			transform.position = new Vector3 (PlayerPrefs.GetInt ("PS2X"), PlayerPrefs.GetInt ("PS2Y"), PlayerPrefs.GetInt ("PS2Z"));
		}

		Debug.Log("###########POSITION"+index);
	}
}
