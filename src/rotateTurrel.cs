/*
 * While active and the rigidbody is kinematic, yaws the object back and forth by 0.2 degrees per
 * frame.
 */
using UnityEngine;

public class rotateTurrel : MonoBehaviour
{
    Vector3 rotator;
    float speed;
    Rigidbody rigidbodyL;
    public bool isActive;


    void Start()
    {
        rotator = new Vector3(0, 1f, 0);
        speed = 0.2f;
        rigidbodyL = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (isActive)
        {
            if (rigidbodyL.isKinematic)
            {
                // This is the quaternion's y component, not an angle. For a pure yaw it equals
                // sin(angle/2), so ±0.3 means about ±35 degrees.
                if (transform.localRotation.y < -0.3f || transform.localRotation.y > 0.3f)
                    speed = -speed;
                transform.Rotate(rotator * speed);
            }
        }
    }
}
