/*
 * When stationDestroy is set, moves this object through the first three GameController.stations
 * positions. Each pass overwrites the last, so it ends at the third.
 */
using UnityEngine;

public class BrokenInstallation : MonoBehaviour
{
    GameObject[] stations;
    public bool stationDestroy = false;

    void Awake()
    {
        stations = GameObject.FindGameObjectsWithTag("Station");
    }

    public void BrokenStationTransform()
    {
        Debug.Log("Looooog " + stationDestroy);
        if (stationDestroy == true)
        {
            for (int i = 0; i < 3; i++)
            {
                transform.position = GameController.Instance.stations[i].transform.position;
            }
        }
    }
}
