/*
 * Matches the button's visibility to CoolTool.Youtube on enable and on each OnResetYoutube event,
 * and opens the stored channel address when pressed.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {

	void Awake() {
		CoolTool.OnResetYoutube += OnReset;
	}

	void OnEnable() {
		OnReset (CoolTool.Youtube);
	}

	void OnReset(bool state) {
		gameObject.SetActive(state);
	}

	public void OpenUrlYouTube() {
        Application.OpenURL (MELTALOR.CompanyInfo.Struct.youtube);
	}

	void OnDestroy() {
		CoolTool.OnResetYoutube -= OnReset;
	}
}
