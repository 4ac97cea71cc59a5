/*
 * Turret that fires a physics projectile at a Player-tagged collider entering its trigger, then
 * waits out a frame-counted cooldown before it can fire again; it only reloads while its parent
 * Rigidbody is kinematic.
 */
using UnityEngine;

public class fireturrel : MonoBehaviour {
	public GameObject bulletPrefab;
	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;
	public bool canFire;
	public Transform firepoint;
	int cooldown;
	public bool isActive;
	// Use this for initialization
	void Start () {
            canFire = true;
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && canFire)
        {
            firepoint.parent.LookAt(col.gameObject.transform);
            Debug.Log("Fire");
            // The projectile spawns 10 units opposite firepoint.forward and is pushed that same
            // way, plus an upward push scaled by weaponGranade_forceH.
            GameObject projectile = Instantiate(bulletPrefab, firepoint.position + (firepoint.forward * -10), transform.rotation);
            projectile.GetComponent<Rigidbody>().AddForce(firepoint.forward * weaponGranade_force * (-1) + new Vector3(0, 0.5f, 0) * weaponGranade_forceH);
            if (weaponGranade_rotation != 0)
            {

                float _x = Random.Range(-1f, 1f) * weaponGranade_rotation;
                float _y = Random.Range(-1f, 1f) * weaponGranade_rotation;
                float _z = Random.Range(-1f, 1f) * weaponGranade_rotation;
                projectile.GetComponent<Rigidbody>().AddTorque(new Vector3(_x, _y, _z));
            }
            projectile.transform.LookAt(firepoint.forward * 5 + firepoint.position);
            canFire = false;
            // Cooldown is counted in Update calls, so 40 lasts 40 frames of updates while active
            // with a kinematic parent.
            cooldown = 40;
        }
    }
	// Update is called once per frame
	void Update () {
        if (isActive)
        {
            if (transform.parent.GetComponent<Rigidbody>().isKinematic)
            {
			cooldown--;
			if (cooldown <= 0 && canFire == false)
				canFire = true;

            }
            else
            {
                // Once the parent Rigidbody stops being kinematic, firing stays off and this
                // object's own Rigidbody is removed.
                canFire = false;
                Destroy(transform.GetComponent<Rigidbody>());
            }
	}
}
}
