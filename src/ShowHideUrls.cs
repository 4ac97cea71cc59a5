/*
 * Each frame, shows btn1 and btn2 while any menu object is active and hides them otherwise,
 * calling SetActive only on a change.
 */
using UnityEngine;

public class ShowHideUrls : MonoBehaviour {

	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;

	private bool anyMenuActive;

	// Update is called once per frame
	void Update () {

		anyMenuActive = false;
		foreach (GameObject g in menu)
		{
			if(g.activeSelf)
			{
				anyMenuActive = true;
			}
		}

		if(anyMenuActive)
		{
			if(!btn1.activeSelf) btn1.SetActive( true );
			if(!btn2.activeSelf) btn2.SetActive( true );
		}
		else
		{
			if(btn1.activeSelf) btn1.SetActive( false );
			if(btn2.activeSelf) btn2.SetActive( false );
		}
	}
}
