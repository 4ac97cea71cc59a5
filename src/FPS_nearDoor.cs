/*
 * Counts the door triggers the player is touching and shows the Enter, Exit or Build button to
 * match. FPS_DoorTrigger calls ChangeDoorsCounter, which also stores the latest trigger. That
 * trigger's oppositeSide is used as the teleport target and its door as the build anchor. Build
 * mode moves the camera to a fixed viewpoint aimed at the door. BTN_ExitBuildingMode restores the
 * camera from FPSCameraNormalPosition.
 */
using UnityEngine;

public class FPS_nearDoor : MonoBehaviour
{
	public bool insideBase;
	public GameObject button_ExitBase;
	public GameObject button_EnterBase;

	public GameObject button_Build;
	public GameObject BaseConstructionPanel;
	public int DoorsAround;

	SwimmingController swimmingController;

	public FPS_DoorTrigger CurrentDoorTrigger;

	public Transform FPSCamera;
	public Transform FPSCameraNormalPosition;
	public Transform FPSCameraBuildingMode;
	public UnderwaterBaseConstructor UBC;
	// Use this for initialization

	void Awake()
	{
		swimmingController = GetComponent<SwimmingController>();
	}
	void Update()
	{

	}

	public void SetBuildingMode()
	{
		// Saves the current camera rotation so BTN_ExitBuildingMode can restore it.
		FPSCameraNormalPosition.transform.localRotation = FPSCamera.transform.localRotation;
		FPSCamera.transform.position = FPSCameraBuildingMode.transform.position;
		// Two levels up from the trigger is the door root that holds the DoorExitDirection anchor.
		UBC.Source = CurrentDoorTrigger.transform.parent.parent.GetComponentInChildren<DoorExitDirection>().transform;
		FPSCamera.transform.LookAt(UBC.Source.position);
	}



	public void ChangeDoorsCounter(int amount, bool external, FPS_DoorTrigger fps_doorTrigger)
	{
		DoorsAround += amount;


		// The side comes from the latest call, exit calls included: leaving an external trigger
		// still sets insideBase to false.
		insideBase = !external;
		ActivateButtons();
		// This is set even on a -1 call, so after leaving it still points to the trigger just
		// left.
		CurrentDoorTrigger = fps_doorTrigger;
	}

	void ActivateButtons()
	{
		if (DoorsAround > 0)
		{
			if (insideBase)
			{
				button_ExitBase.SetActive(true);
				button_EnterBase.SetActive(false);
			}
			else
			{
				button_ExitBase.SetActive(false);
				button_EnterBase.SetActive(true);
			}
		}
		else
		{
			button_EnterBase.SetActive(false);
			button_ExitBase.SetActive(false);
			// Resetting to zero keeps the count from staying negative after extra exit calls.
			DoorsAround = 0;
		}
		// Build is offered exactly when Exit is, which means only at a door from inside the base.
		button_Build.SetActive(button_ExitBase.activeSelf);
	}

	public void BTN_ExitBuildingMode()
	{
		FPSCamera.transform.position = FPSCameraNormalPosition.transform.position;
		FPSCamera.transform.localRotation = FPSCameraNormalPosition.transform.localRotation;
	}

	public void BTN_BuildingMode()
	{
		BaseConstructionPanel.SetActive(true);
		SetBuildingMode();

	}
	public void BTN_ExitStation()
	{
		swimmingController.inWater = true;
		transform.position = CurrentDoorTrigger.oppositeSide.transform.position;
	}
	public void BTN_EnterStation()
	{
		swimmingController.inWater = false;
		transform.position = CurrentDoorTrigger.oppositeSide.transform.position;
	}


}
