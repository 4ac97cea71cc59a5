/*
 * Moves the object down by speed units per second and destroys it below y -5.
 */
using UnityEngine;

public class RainP : MonoBehaviour {

	public float speed=4;

	void Update () {
		transform.position-=new Vector3(0,speed*Time.deltaTime);
		if(transform.position.y<-5) Destroy(gameObject);
	}
}
