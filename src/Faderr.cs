/*
 * Fades an Image: StartFade sets alpha to 1, and Update lowers it by 2 per real second. The fade
 * takes half a second and still runs when timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Faderr : MonoBehaviour {

	private Image img;
	private float t;
	public void StartFade()
	{
		t = 1f;
	}
	// Use this for initialization
	void Awake () {
		img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// t is never clamped, so it keeps falling after the fade; StartFade restarts it at 1.
		t-=2f*Time.unscaledDeltaTime;
		img.color = new Color(img.color.r,img.color.g, img.color.b,t);
	}
}
