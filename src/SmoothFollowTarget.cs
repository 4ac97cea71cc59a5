using UnityEngine;

public class SmoothFollowTarget : MonoBehaviour {

	public Transform target;
	public float height = 1;

	void Update () {

		Vector3 p;
		Vector3 v = target.position;

		p = new Vector3(v.x,target.position.y * height, target.position.z);
		transform.position = p;
	}
}
