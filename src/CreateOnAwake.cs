/*
 * Pins this UI element to its parent's origin by zeroing its RectTransform local position every
 * frame.
 */
using UnityEngine;

public class CreateOnAwake : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
	}
}
