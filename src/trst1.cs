/*
 * Moves this object to a random entry of GameController.Instance.stations picked by Count, then
 * replaces that spot with the saved PS2X/PS2Y/PS2Z integers if all three keys exist. A stored ST2D
 * of 1 destroys the object.
 */
using UnityEngine;

public class trst1 : MonoBehaviour
{
	public int Count = 0;
	public float timeLeft = 5.0f;

	void Start()
	{
		if (PlayerPrefs.HasKey("ST2D") && PlayerPrefs.GetInt("ST2D", 0) == 1)
		{
			Destroy(gameObject);
		}
		int index = 0;
		int start = 0;
		int finish = 0;
		if (Count == 1)
		{
			start = 0;
			finish = 2;
		}
		if (Count == 2)
		{
			start = 3;
			finish = 5;
		}
		if (Count == 3)
		{
			start = 6;
			finish = 8;
		}
		// finish is included, so Count 1 gives index 0 to 2, 2 gives 3 to 5, 3 gives 6 to 8, and
		// any other Count gives 0.
		index = Random.Range(start, finish + 1);
		transform.position = GameController.Instance.stations[index].transform.position;
		if ((PlayerPrefs.HasKey("PS2X")) && (PlayerPrefs.HasKey("PS2Y")) && (PlayerPrefs.HasKey("PS2Z")))
		{
			Debug.Log("Load ST2 from PP");
			transform.position = new Vector3(PlayerPrefs.GetInt("PS2X"), PlayerPrefs.GetInt("PS2Y"), PlayerPrefs.GetInt("PS2Z"));

		}
	}
}
