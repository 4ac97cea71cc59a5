/*
 * Component with empty Start and Update; attaching it adds no behavior.
 */
using UnityEngine;

public class coinrotate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
