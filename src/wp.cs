/*
 * Waypoint node linking to next waypoints, drawn as green editor lines, with optional mesh hiding
 * and a countdown that clears create when timer runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class WP : MonoBehaviour {
	public List<Transform> next_wps;
	public GameObject wpPrefab;
	public float timer;
	public bool create;
	public bool changecolor_;

	void changecolor()
	{
		if (changecolor_) {
			GetComponent<MeshRenderer> ().enabled = false;
		}
	}
	void OnDrawGizmos() 
	{
		foreach (Transform wp in next_wps) {
			if (wp != null) {
				Gizmos.color = Color.green;
				// Lines are raised 0.2 so they stay visible above the ground.
				Gizmos.DrawLine (new Vector3 (transform.position.x, transform.position.y+0.2f, transform.position.z), new Vector3 (wp.position.x, wp.position.y+0.2f, wp.position.z));
			}
		}
	}

	void Update () {
		changecolor ();
		if (create) {
			if (timer > 0) {
				timer -= Time.deltaTime;
			} else {
				create = false;
			}
		}
	}
}
