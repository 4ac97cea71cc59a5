/*
 * Keeps the button hidden until the GBNHZinit load callback fires, whatever its ok flag, and opens
 * the policy address from MELTALOR when pressed.
 */
using UnityEngine;

public class BtnPrivacyPolicy : MonoBehaviour {

	void Start() {
		gameObject.SetActive(false);
		GBNHZinit.AddOnLoadListener(OnAdsLoaded);
	}

	void OnAdsLoaded(bool ok) {

		//Load completed, activate the button
		gameObject.SetActive (true);
	}

	void OnDestroy() {
		GBNHZinit.RemoveOnLoadListener(OnAdsLoaded);
	}

	public void OpenPolicy() {
		Application.OpenURL(MELTALOR.CompanyInfo.Struct.policy);
	}
}
