/*
 * An empty marker component. FPS_nearDoor finds it under a door to use its transform as the anchor
 * for building modules.
 */
using UnityEngine;

public class DoorExitDirection : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}
}
