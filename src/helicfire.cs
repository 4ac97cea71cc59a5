/*
 * Fires a projectile at anything tagged Player that enters this trigger, then waits a cooldown.
 * The bullet spawns 10 units behind firepoint and gets an impulse along the direction from this
 * object to the target. The integer Random.Range(10, 50) gives a strength from 10 to 49. Update
 * counts the 40-step cooldown down only while isActive, and then allows firing again.
 */
using UnityEngine;

public class helicfire : MonoBehaviour
{
    public GameObject bulletPrefab;
    public float weaponGranade_force;
    public float weaponGranade_forceH;
    public float weaponGranade_rotation;
    public bool canFire;
    public Transform firepoint;
    int cooldown;
    public bool isActive;
	public Vector3 force;

    // Use this for initialization
    void Start()
    {
        canFire = true;
		isActive = true;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && canFire)
        {
            Debug.Log("Fire");
            GameObject go = Instantiate(bulletPrefab, firepoint.position + this.firepoint.forward * -10, this.transform.rotation);
            // The direction comes from this object's position, not from firepoint, and it is
            // normalized so that only the random strength sets the speed.
            force = col.gameObject.transform.position - this.transform.position;
            force.Normalize();

            go.transform.GetComponent<Rigidbody>().AddForce(force * Random.Range(10, 50), ForceMode.Impulse);
            canFire = false;
            cooldown = 40;
        }
    }

    void Update()
    {

        if (isActive)
        {
            // The cooldown counts frames, not seconds, so 40 frames takes less time at higher
            // frame rates.
            cooldown--;
            Debug.Log("CanFire");
            if (cooldown <= 0)
                if (!canFire)
                    canFire = true;
        }

    }
}
