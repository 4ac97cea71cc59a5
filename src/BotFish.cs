/*
 * Moves along its local forward at speed. When 50 or more units from spawnpoint it turns 160–180
 * degrees once; far blocks further turns until it is back within 50.
 */
using UnityEngine;

public class botfish : MonoBehaviour
{
    public Transform spawnpoint;
    public float DistancefromSpawn;
    public float speed;
    Vector3 direction;
    bool far;

    void Start()
    {
        direction = Vector3.forward;
    }
    void Update()
    {
        DistancefromSpawn = (transform.position - spawnpoint.position).magnitude;
        transform.Translate(direction * speed * Time.deltaTime);
        if (DistancefromSpawn < 50)
        {
            far = false;
        }
        else if (far == false)
        {
            transform.Rotate(Vector3.up, Random.RandomRange(160, 180));
            far = true;
        }
    }
}
