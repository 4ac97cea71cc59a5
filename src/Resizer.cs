/*
 * Stores each button's start position in Awake, then scales its x by the screen aspect divided by
 * the w:h aspect. Pressing U runs it again.
 */
using UnityEngine ;

public class Resizer : MonoBehaviour
{
	public GameObject[] btn;
	Vector3[] vbtn;
	public float w=4.0f;
	public float h=3.0f;
	private float k=1.0f;
	float cw,ch,ck;


	public void ResizeGUI() {
		k=w/h;
		cw = Screen.width;
		ch = Screen.height;
		ck = cw/ch;

		for (int i=0;i<btn.Length;i++) {
			// With a 4:3 design on a 1920x1080 screen, x is multiplied by 1.778/1.333, about 1.33.
			btn [i].transform.position = new Vector3 (vbtn [i].x*ck/k, vbtn [i].y, vbtn [i].z);
		}
	}
	public void Awake() {
		vbtn = new Vector3[btn.Length];
		for (int i=0;i<btn.Length;i++) {
			vbtn [i] = btn [i].transform.position;
		}
		ResizeGUI ();
	}


	public void Update ()
	{
		if (Input.GetKeyDown (KeyCode.U)) {
			ResizeGUI ();
		}
	}


}
