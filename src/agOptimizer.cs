/*
 * Shows tagged objects near this one and hides those far away. It checks steps of them per frame
 * in round-robin order, so the cost per frame stays fixed.
 */
using UnityEngine;

public class agOptimizer : MonoBehaviour
{

    public float dist;
    public int steps;

    GameObject[] gos;
    public string ttag;

    int x;
    float d;
    float dx,dy;

    void Start()
    {
        gos = GameObject.FindGameObjectsWithTag(ttag);
        Debug.Log("Optimizers: " + gos.Length);
    }

    void Update()
    {
        for (int i = 0; i < steps && gos.Length > 0; i++)
        {
            x++;
            if (x >= gos.Length) x = 0;
            dx = transform.position.x - gos[x].transform.position.x;
            dy = transform.position.z - gos[x].transform.position.z;
            d = dx * dx + dy * dy;
            // d is the squared x-z distance, so a dist of 100 means a radius of 10 units.
            if (d < dist)
            {
                if (!gos[x].activeSelf) gos[x].SetActive(true);
            }
            else
            if (gos[x].activeSelf) gos[x].SetActive(false);
        }
    }
}
