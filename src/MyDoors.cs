/*
 * Holds a base module's door objects grouped as side, top and bottom. UnderwaterBaseConstructor
 * picks from these groups to line a new module up with a door.
 */
using UnityEngine;

public class MyDoors : MonoBehaviour
{
	public GameObject[] Doors;
	public GameObject[] TopDoors;
	public GameObject[] BotDoors;
	// Use this for initialization
	void Start()
	{

	}


}
