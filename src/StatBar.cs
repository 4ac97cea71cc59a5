/*
 * Drives a filled Image as a stat bar: SetCurrent clamps into 0..pmax and sets fillAmount to
 * pcur/pmax, and Update re-applies that ratio every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour {

	// the current and max stats for bars. UpdateStats function resets bars
	public int pcur;
	public int pmax;
	public Color barColor = Color.white;
	public GameObject BarIndicator;
	public GameObject BarBack;
	public Image indicatorImage;
	float dx;
	public float t;
	public bool obj;

	// Use this for initialization
	void Awake () 
	{
		indicatorImage = BarIndicator.GetComponent<Image>();
		indicatorImage.color = barColor;
	}

	public void SetCurrent(int a)
	{
		
		if (a < 0)
		{
			pcur = 0;
		} 
		else 
		{
			if (a > pmax) 
			{
				pcur = pmax;
			} 
			else 
			{
				pcur = a;
			}
		}

		dx = (float)pcur/pmax;
		if(dx>1)
		{
			dx = 1;
		}
		else if (dx<0)
		{
			dx = 0;
		}

		indicatorImage.fillAmount = dx;
	}

	public void SetMax(int a)
	{
		// Non-positive maxima are ignored, keeping the previous pmax.
		if(a>0)
		{
			pmax = a;
		}
	}

	public void Activebar(int timer)
	{
		t = timer;
	}

	void Update()
	{
		
		// Bars flagged obj hide once the Activebar countdown runs out; e.g. Activebar(3) hides the
		// bar about 3 seconds later.
		if (obj)
		{
			t -= Time.deltaTime;
			if (t<0 && gameObject.activeSelf)
				gameObject.SetActive(false);
		}

		dx = (float)pcur/pmax;
		if(dx>1)
		{
			dx = 1;
		}
		else if (dx<0)
		{
			dx = 0;
		}

		indicatorImage.fillAmount = dx;
	}

}
