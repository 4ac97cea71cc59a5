/*
 * Forms one side of a door whose two triggers share a parent. When the player enters or leaves, it
 * reports +1 or -1 and its side to the scene's FPS_nearDoor. Disabling it while the player is
 * inside sends the -1 so the count does not stay raised. oppositeSide is where the player is moved
 * by the enter and exit buttons.
 */
using UnityEngine;

public class FPS_DoorTrigger : MonoBehaviour
{
	public bool isExternal;
	private FPS_nearDoor fps_nearDoor;
	public FPS_DoorTrigger oppositeSide;
	private bool PlayerInside;
	// Use this for initialization
	void Start()
	{
		FPS_DoorTrigger[] triggers = transform.parent.GetComponentsInChildren<FPS_DoorTrigger>();

		// If the first child trigger is on this side, the second is taken as the opposite one, so
		// the pair must be the first two triggers under the parent.
		if (triggers[0].isExternal != isExternal)
		{
			oppositeSide = triggers[0];
		}
		else
		{
			oppositeSide = triggers[1];

		}
	}
	void Awake()
	{
		fps_nearDoor = GameObject.FindObjectOfType(typeof(FPS_nearDoor)) as FPS_nearDoor;
	}

	void OnDisable()
	{

		if (PlayerInside)
		{
			fps_nearDoor.ChangeDoorsCounter(-1, isExternal, this);
			PlayerInside = false;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			fps_nearDoor.ChangeDoorsCounter(1, isExternal, this);
			PlayerInside = true;
		}
		if (isExternal)
		{

		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			fps_nearDoor.ChangeDoorsCounter(-1, isExternal, this);
			PlayerInside = false;
		}
	}
	// Update is called once per frame
	void Update()
	{

	}
}
