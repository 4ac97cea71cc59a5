/*
 * Shows the sleep button while this collider is inside a bed-tagged trigger and hides it on
 * leaving.
 */
using UnityEngine;

public class bedSleep : MonoBehaviour 
{
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("bed"))
        {
            GameController.Instance.btnSleep.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("bed"))
        {
            GameController.Instance.btnSleep.SetActive(false);
        }
    }
}
