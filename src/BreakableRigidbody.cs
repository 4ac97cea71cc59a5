/*
 * On each collision, tests whether the relative impact speed exceeds 1.0.
 */
using UnityEngine;

public class BreakableRigidbody : MonoBehaviour
{
    public float force;

    void OnCollisionEnter(Collision coll)
    {
        if (coll.relativeVelocity.magnitude > 1.0f)
        {
        }
    }
}
