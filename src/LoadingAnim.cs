/*
 * Cycles the Text through texts every delta seconds of unscaled time, so it keeps animating while
 * Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour {

	public string[] texts;
	public float delta=0.5f;

	float nextTime;
	int i;
	Text txt;

	void Awake() {
		txt = this.GetComponent<Text> ();
		txt.text = texts [i];
		nextTime = Time.unscaledTime + delta;
	}
	
	// Update is called once per frame
	void Update () {
		if(nextTime<Time.unscaledTime) {
			// With three texts the index runs 0, 1, 2, 0.
			i = ++i % texts.Length;
			txt.text = texts [i];
			nextTime = Time.unscaledTime + delta;
		}
	}
}
