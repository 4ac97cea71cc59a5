/*
 * Flags cars entering this trigger. A zone tagged "tank" sets Car.inPlayerZone and any other zone
 * sets Car.inBrakeZone. Exit clears the same flag, so the flag stays true only while the car is
 * inside.
 */
using UnityEngine;

public class breakzone : MonoBehaviour 
{
    void OnTriggerEnter(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            if (this.gameObject.tag == "tank")
            {
                coll.GetComponent<Car>().inPlayerZone = true;
            }
            else
            {
                coll.GetComponent<Car>().inBrakeZone = true;
            }
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            if (this.gameObject.tag == "tank")
            {
                coll.GetComponent<Car>().inPlayerZone = false;
            }
            else
            {
                coll.GetComponent<Car>().inBrakeZone = false;
            }
        }
    }
}
