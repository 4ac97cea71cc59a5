/*
 * Moves a map marker so its local position follows the player transform pltr: world z scaled by kx
 * plus cx gives local x, and world x scaled by ky plus cy gives local y.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapaPosition : MonoBehaviour {

    private Transform tr;
    public Transform pltr;
    private RectTransform rt;
    // Y=A*X+В
    public float kx =- 0.54473686f;
    public float ky = 0.54210526f;
    public float cy = 43.5f;
    public float cx = -88f;

 
	void Start () {
        tr = transform;
	}

    void OnEnable()
    {
        tr = transform;
        if (pltr != null)
            tr.localPosition = new Vector3(pltr.position.z * kx + cx, pltr.position.x * ky + cy, 0);       
    }

    // Обновление
    // A К-т умножения на метры. В = смещение по Х и У.
    // pltr.position.x - координаты моего перса
	void Update () {
        if (pltr != null)
        {
            tr.localPosition = new Vector3(pltr.position.z * kx + cx, pltr.position.x * ky + cy, 0);
            tr.rotation = Quaternion.identity;
        }
        else {           
            // Without a player the marker is parked far outside the map.
            tr.localPosition = new Vector3(90000, 90000);
        }
	}
}
