/*
 * Previews and places underwater base modules at a door. SelectModule spawns the current recipe's
 * result prefab at Source and lines one of its doors up with Source. RotateModule steps to the
 * next door and spawns the preview again. BuildModule hands the preview to BuildSaver and lets it
 * go. Source must first be set, for example by FPS_nearDoor's build mode.
 */
using UnityEngine;

public class UnderwaterBaseConstructor : MonoBehaviour
{
	public GameObject CurrentBaseModule;
	private GameObject CurrentBaseModuleModel;
	private int ConnectedDoor;
	private int MaxDoors;

	public bool isVerticalExitTop;
	public bool isVerticalExitBot;

	public Transform Source;
	private Transform CurrentDoor;
	public RecipeDetailsBuildings recipeDetailsBuildings;

	public FPS_nearDoor fps_nearDoor;
	public BuildSaver buildSaver;

	// Use this for initialization
	void Start()
	{
		buildSaver = GameObject.FindObjectOfType(typeof(BuildSaver)) as BuildSaver;
	}
	// Update is called once per frame
	void Update()
	{

		if (Input.GetKeyDown(KeyCode.B))
		{
			SelectModule(0);
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			RotateModule(1);
		}
		if (Input.GetKeyDown(KeyCode.A))
		{
			RotateModule(-1);
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			BuildModule();
		}
		if (Input.GetKeyDown(KeyCode.T))
		{
			// T steps to the next door and places the module in one key press.
			RotateModule(1);
			BuildModule();
		}
	}

	public void BuildModule()
	{

		int rand = Random.Range(0, MaxDoors);
		if (CurrentBaseModuleModel != null)
			buildSaver.AddBuild(recipeDetailsBuildings.recipe.result, CurrentBaseModuleModel.transform);

		// Dropping the reference leaves the placed module in the scene, so the next SelectModule
		// will not destroy it.
		CurrentBaseModuleModel = null;
	}

	public void SelectModule(int index)
	{
		ItemType itemType = recipeDetailsBuildings.recipe.result;
		GameObject prefab = ItemsSetup.Instance.itemsDictionary[itemType].prefab;
		CurrentBaseModule = prefab;
		// Removes the previous preview so only one preview exists at a time.
		Destroy(CurrentBaseModuleModel);
		CurrentBaseModuleModel = Instantiate(CurrentBaseModule, Source.position, Quaternion.identity);
		SetDoor();

		CurrentBaseModuleModel.transform.eulerAngles = Vector3.zero;

		// Adds the chosen door's Euler angles to the Source's Euler angles, one component at a
		// time.
		CurrentBaseModuleModel.transform.eulerAngles = CurrentDoor.transform.eulerAngles + Source.transform.eulerAngles;

		// This places the module so the chosen door lands on Source. For example, with the module
		// at Source (0,0,0) and the door at (2,0,0), the offset is (-2,0,0), so the module moves
		// to (-2,0,0) and the door to (0,0,0).
		Vector3 differencePosition = CurrentBaseModuleModel.transform.position - CurrentDoor.position;
		CurrentBaseModuleModel.transform.position = Source.transform.position + differencePosition;
	}
	public void DeleteModule()
	{

	}

	private void SetDoor()
	{

		// A top exit connects to the module's bottom doors, a bottom exit to its top doors, and
		// any other exit to its side doors.
		if (isVerticalExitTop)
			MaxDoors = CurrentBaseModuleModel.GetComponent<MyDoors>().BotDoors.Length;
		else if (isVerticalExitBot)
			MaxDoors = CurrentBaseModuleModel.GetComponent<MyDoors>().TopDoors.Length;
		else
			MaxDoors = CurrentBaseModuleModel.GetComponent<MyDoors>().Doors.Length;
		// ConnectedDoor wraps around by one step: with 3 doors, 3 becomes 0 and -1 becomes 2.
		if (ConnectedDoor > MaxDoors - 1)
		{
			ConnectedDoor = 0;
		}
		if (ConnectedDoor < 0)
		{
			ConnectedDoor = MaxDoors - 1;
		}


		if (isVerticalExitTop)
			CurrentDoor = CurrentBaseModuleModel.GetComponent<MyDoors>().BotDoors[ConnectedDoor].transform;
		else if (isVerticalExitBot)
			CurrentDoor = CurrentBaseModuleModel.GetComponent<MyDoors>().TopDoors[ConnectedDoor].transform;
		else
			CurrentDoor = CurrentBaseModuleModel.GetComponent<MyDoors>().Doors[ConnectedDoor].transform;
	}
	public void RotateModule(int Right)
	{
		ConnectedDoor += Right;
		SelectModule(0);
	}
}
