/*
 * Removes the fish after destroyTimer seconds of unpaused time; the countdown stops while
 * timeScale is zero.
 */
using UnityEngine;

public class FishItem : MonoBehaviour {
	public float destroyTimer = 10;
	
	void Update ()
	{
		if (destroyTimer <= 0)
		{
			Destroy(gameObject);
		}
		if (Time.timeScale > 0)
		{
			destroyTimer -= Time.deltaTime;
		}
	}
}
