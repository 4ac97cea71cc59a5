/*
 * Marks whether the player is in open water. The station buttons of FPS_nearDoor set it and
 * GameController.SaveAllItems saves it.
 */
using UnityEngine;

public class SwimmingController : MonoBehaviour
{
    public bool inWater;
}
