/*
 * Health bar that faces the camera. It scales the red bar to the health fraction and the white bar
 * to the rest, e.g. 3 of 10 gives 0.3 and 0.7.
 */
using UnityEngine;

public class BotHPBar : MonoBehaviour
{
	public AnimalBotController bot;
	
	public Transform camTrf;
	public Renderer rend;
	
	public Transform redBar;
	public Transform whiteBar;
	
	public float percentage;
	void Start()
	{
		// Unassigned references fall back to the parent bot, the main camera and a child renderer.
		if (bot == null) bot = gameObject.GetComponentInParent<AnimalBotController>();
		if (camTrf == null) camTrf = Camera.main.transform;
		if (rend == null) rend = GetComponentInChildren<Renderer>();
	}
	
	void Update()
	{
		// Only updates while the bar is rendered.
		if (rend.isVisible)
		{
			percentage = bot.healthCurrent / (float)bot.healthMax;
			redBar.localScale = new Vector3(percentage, redBar.localScale.y, redBar.localScale.z);
			whiteBar.localScale = new Vector3(1 - percentage, redBar.localScale.y, redBar.localScale.z);
			
			transform.rotation = camTrf.rotation;
		}
	}
}
