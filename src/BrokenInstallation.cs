using UnityEngine;

public class BrokenInstallation : MonoBehaviour
{
    GameObject[] stations = GameObject.FindGameObjectsWithTag("Station");
    public bool stationDestroy = false;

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
