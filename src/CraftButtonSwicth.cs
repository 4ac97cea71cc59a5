using UnityEngine;
using UnityEngine.UI;

public class CraftButtonSwicth : MonoBehaviour {

	public Image[] buttons_Image;





	public Sprite ActiveImage;
	public Sprite  InActiveImage;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Gives ActiveImage to the button whose index equals active and InActiveImage to all others. A
	/// value of 2 highlights the third button, and 2.5 highlights none.
	/// </summary>
	public void OnClick(float active)
	{

		for (int x = 0; x < buttons_Image.Length; x++)
		{		
			if (active == x) { buttons_Image [x].sprite = ActiveImage; }			
			else {  buttons_Image [x].sprite = InActiveImage; }
		
		}


	
	}
}
