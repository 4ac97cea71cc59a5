/*
 * Projectile that rides under a parent object until Shoot. Shoot aims the parent at the first
 * point a main-camera ray hits, detaches the arrow, destroys the old parent, and turns on the
 * collider, ConstantForce and rigidbody physics. The first collision after the hitDelay grace does
 * three things: it damages an AnimalBotController or Player, parents the arrow to what it hit so
 * it sticks, and freezes it. destroyTimer then counts down to the arrow's removal.
 */
using System.Linq;
using UnityEngine;

public class Arrow : MonoBehaviour{

    public int damage = 20;
    public float destroyTimer = 10;

    public Collider coll;
    public Rigidbody rbody;
    public ConstantForce force;
    public GameObject parentObject;
    /// <summary>
    /// Counted from Awake, not from Shoot; collisions within the first 0.3 seconds are ignored.
    /// </summary>
    float hitDelay;


    public bool hasHit;

    public Vector3 targetPosition;

    void Awake()
    {
        hitDelay = 0.3f;
        coll = GetComponent<Collider>();
        rbody = GetComponent<Rigidbody>();
        force = GetComponent<ConstantForce>();
        // Cached here because Shoot detaches the arrow before destroying this object.
        parentObject = transform.parent.gameObject;
    }
    void Update()
    {
        hitDelay -= Time.deltaTime;

        if (hasHit)
        {
            destroyTimer -= Time.deltaTime;
            if (destroyTimer <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public void Shoot()
    {
        //Shoots towards the world point hit by the camera ray
        var camTransform = Camera.main.transform;

        RaycastHit[] hits = Physics.RaycastAll(camTransform.position, camTransform.forward, 500);
        // Picks the closest hit not on a Player-tagged rigidbody. With no hit, FirstOrDefault
        // yields a default RaycastHit with a null collider, and the aim is left unchanged.
        RaycastHit firstHit = hits.OrderBy(h => h.distance).FirstOrDefault(h => h.rigidbody == null || !h.rigidbody.CompareTag("Player"));

        if (firstHit.collider != null)
        {
            // Turning the parent turns the arrow with it, before the arrow is detached.
            transform.parent.LookAt(firstHit.point);

            Debug.DrawLine(camTransform.position, firstHit.point, Color.red, 2);
        }

        transform.parent = null;

        Destroy(parentObject);

        coll.enabled = true;
        force.enabled = true;
        rbody.isKinematic = false;
        rbody.interpolation = RigidbodyInterpolation.Interpolate;

    }


    public void OnCollisionEnter(Collision other)
    {
        if (hitDelay < 0)
        {
            if (other.gameObject.tag == "Animal")
            {

                AnimalBotController animal = other.gameObject.GetComponent<AnimalBotController>();
                if (animal != null)
                {
                    // The integer Random.Range excludes its upper bound, so damage 20 gives 10 to
                    // 19.
                    int dmg = Random.Range(damage / 2, damage);
                    animal.GetHit(dmg);

                    Debug.Log("Animal " + other.gameObject.name + " suffers " + dmg + " damage");


                    AnimalBotController animalComponent = other.gameObject.GetComponent<AnimalBotController>();
                    if (animalComponent != null) transform.parent = animalComponent.gameObject.transform;
                    else transform.parent = other.transform;
                }
            }
            else if (other.gameObject.tag == "bot")
            {

                Player player = other.gameObject.GetComponent<Player>();
                if (player != null)
                {
                    int dmg = Random.Range(damage/2, damage);
                    // A "bot"-tagged object with a Player component loses health directly.
                    player.health -= dmg;

                    Debug.Log("Animal " + other.gameObject.name + " suffers " + dmg + " damage");

                    transform.parent = other.transform;
                }
            }
            else
            {
                transform.parent = other.transform;
            }

            Debug.Log("Arrow has hit");
            hasHit = true;

            // Disabling the collider stops further hits, and zero velocity with kinematic mode
            // pins the arrow to its new parent.
            coll.enabled = false;
            force.enabled = false;
            rbody.velocity = Vector3.zero;
            rbody.isKinematic = true;
        }




    }
}
