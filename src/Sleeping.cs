/*
 * Lets the player sleep in a bed trigger: entering or leaving toggles the sleep button, and
 * Sleeeep starts a six-second timer. Update fades the screen to black and back, then refills
 * health and energy and restores the joystick.
 */
using UnityEngine;

using UnityEngine.UI;
public class Sleeping : MonoBehaviour {

	public DayNightSurvival daynight;
	public GameObject textSleeping;
	public Image faderBlack1;
	public Image faderBlack2;
	public float timer;

	bool changeEnv;
	float fadeAlpha;

	// Use this for initialization
	void Awake () {

		timer = 0f;
		daynight = GameController.Instance.daynight;
		textSleeping = GameController.Instance.textSleeping;
		faderBlack1 = GameController.Instance.faderBlack1;
		faderBlack2 = GameController.Instance.faderBlack2;


	}



	public void Sleeeep()
	{
		timer = 6f;
		textSleeping.SetActive (true);
		GameController.Instance.HideJOY ();

		GameController.Instance.btnSleep.SetActive (false);
		changeEnv = true;
	}


	void OnTriggerEnter (Collider col)
	{
		
		if (col.CompareTag ("Player")) {

			GameController.Instance.btnSleep.SetActive (true);
			Debug.Log ("BEEED  ");

		}
	}
	void OnTriggerExit (Collider col)
	{
		if (col.CompareTag ("Player")) {

			GameController.Instance.btnSleep.SetActive (false);
		}

	}

	void Update () {



		if (timer > 0) {

			timer -= Time.deltaTime;

			// Alpha folds the timer around 3: timer 6 gives 2, clamped to 1 (clear); timer 3 gives
			// -1, clamped to 0 (black). The screen darkens from 5 to 4 seconds left, stays black
			// until 2, and clears by 1.
			fadeAlpha = Mathf.Abs(timer-3f)-1f;


			if (fadeAlpha > 1) {

				fadeAlpha = 1;

			} else if (fadeAlpha < 0) {

				fadeAlpha = 0;
				if(changeEnv)
				{
					changeEnv = false;
				}
			}



			faderBlack1.color = new Color (0,0,0,1f-fadeAlpha);
			faderBlack2.color = new Color (0,0,0,1f-fadeAlpha);

			if (timer <= 0) {

				GameController.Instance.playerData.healthCurrent = GameController.Instance.playerData.healthMax;

				GameController.Instance.playerData.energyCurrent = GameController.Instance.playerData.energyMax;

				GameController.Instance.ShowJOY ();
				textSleeping.SetActive (false);
				timer = 0;

			}
		}


	}
}
