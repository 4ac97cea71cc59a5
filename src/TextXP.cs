/*
 * Fills the image by XP gained since the previous threshold over the span to the next, and shows
 * XP/next.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextXP : MonoBehaviour 
{

	GameController gc;
	public Image ind;
	Text txt;

	void Awake () {
		gc = GameController.Instance;
		txt = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		ind.fillAmount = ((float)(gc.playerXP-gc.playerXPtogetLVLprev)/(gc.playerXPtogetLVL-gc.playerXPtogetLVLprev));
		txt.text = gc.playerXP.ToString() + "/" + gc.playerXPtogetLVL.ToString() ;
	}
}
