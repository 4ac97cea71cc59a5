/*
 * Places two map markers, this one for pltr and trs for stnn, mapping world z and x linearly to
 * local x and y.
 */
using UnityEngine;

public class StationPoint : MonoBehaviour {

	Transform tr;
	public Transform trs;
	public Transform pltr;
	public Transform stnn;
	RectTransform rt;

	public float cx = -88f;
	public float cy = 43.5f;
	public float kx = -0.54473686f;
	public float ky = 0.54210526f;

	// Use this for initialization
	void Awake () {
		tr = transform;
		pltr = GameObject.Find ("station").transform;
		stnn = GameObject.Find ("station").transform;
	}

	void OnEnable() {
		// E.g. world z 100 gives local x 100 × -0.5447 - 88 ≈ -142.5.
		tr.localPosition = new Vector3(pltr.position.z*kx+cx, pltr.position.x*ky+cy, 0);
		trs.localPosition = new Vector3(stnn.position.z*kx+cx, stnn.position.x*ky+cy, 0);
	}

	// Update is called once per frame
	void Update () {

		tr.localPosition = new Vector3(pltr.position.z*kx+cx, pltr.position.x*ky+cy, 0);
		trs.localPosition = new Vector3(stnn.position.z*kx+cx, stnn.position.x*ky+cy, 0);
	}
}
