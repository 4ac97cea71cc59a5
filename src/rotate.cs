using UnityEngine;

public class rotate : MonoBehaviour
{
	private float a;
	private int i;
	// Use this for initialization
	void Start ()
	{
		a = 1f;
	}
    
	// Update is called once per frame
	void Update () {
		transform.Rotate(Mathf.Sin(Time.time)/30 * Time.timeScale, 0, 0, Space.Self);

	}
}
