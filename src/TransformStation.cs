using UnityEngine;

public class TransformStation : MonoBehaviour {


	public int Count;
	public float timeLeft = 5.0f;
	// Use this for initialization
	void Start () {

		if ( PlayerPrefs.HasKey ("ST1D")) {

			if (PlayerPrefs.GetInt ("ST1D") == 1) {

				Destroy (this.gameObject);

			}
		
		}

		int rr = 0;
		int random1 = 0;
		int random2 =0;

		if (Count == 1) {// 1 point

			random1 = 0;
			random2 = 2;

		}
		if (Count == 2) {// 2 point

			random1 = 3;
			random2 = 5;

		}
		if (Count == 3) {// 3 point

			random1 = 6;
			random2 = 8;

		}
		rr = Random.Range(random1,random2 + 1);
		transform.position = GameController.Instance.stations[rr].transform.position;

		if (PlayerPrefs.HasKey ("PS1X") && PlayerPrefs.HasKey ("PS1Y") && PlayerPrefs.HasKey ("PS1Z")) {
			Debug.Log("Load ST1 from PP");
			transform.position = new Vector3 (
				PlayerPrefs.GetInt ("PS1X"), 
				PlayerPrefs.GetInt ("PS1Y"), 
				PlayerPrefs.GetInt ("PS1Z"));
		}

		Debug.Log("###########POSITION"+rr);
	}
}
