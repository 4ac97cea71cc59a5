/*
 * Exit button: it re-enables the player's AudioSource, which boarding disabled, then makes the
 * assigned boat release the player.
 */
using UnityEngine;

public class BoatBtn : MonoBehaviour
{
    public GameObject boat;

    public void SkipBoat()
    {
        if (boat != null)
        {
            GameController.Instance.pltr.GetComponent<AudioSource>().enabled = true;
            boat.GetComponent<Boat>().SetInBoatFalse();
        }
    }
}
