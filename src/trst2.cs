/*
 * Does the same placement as trst1 but uses the ST3D flag and PS3X/PS3Y/PS3Z keys. It also logs
 * the chosen station index.
 */
using UnityEngine;

public class trst2 : MonoBehaviour
{
	public int Count = 0;
	public float timeLeft = 5.0f;

	void Start()
	{
		if (PlayerPrefs.HasKey("ST3D") && PlayerPrefs.GetInt("ST3D", 0) == 1)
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
		// Because finish is included, the picks are indices 0–2, 3–5 or 6–8, and any other Count
		// falls back to 0.
		index = Random.Range(start, finish + 1);
		transform.position = GameController.Instance.stations[index].transform.position;
		if ((PlayerPrefs.HasKey("PS3X")) && (PlayerPrefs.HasKey("PS3Y")) && (PlayerPrefs.HasKey("PS3Z")))
		{
			Debug.Log("Load ST3 from PP");
			transform.position = new Vector3(PlayerPrefs.GetInt("PS3X"), PlayerPrefs.GetInt("PS3Y"), PlayerPrefs.GetInt("PS3Z"));
		}
		Debug.Log("###########POSITION" + index);
	}
}
