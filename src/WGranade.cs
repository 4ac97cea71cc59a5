/*
 * A projectile that explodes after delay seconds, or on its first collision when isBullet is set.
 * The explosion spawns an effect and a sound, damages Player- and Animal-tagged objects within 5
 * units, then destroys the projectile. On collision, objects tagged PlayerBullet also make tanks
 * non-kinematic or bring down Helic objects.
 */
using UnityEngine;
using System.Collections;

public class WGranade : MonoBehaviour
{

    public GameObject postEffect;
    public float delay;
    public float radius;
    public float energy;
    public bool isBullet;
    public GameObject explSnd;
    public bool byPlayer = false;

    void Start()
    {
        StartCoroutine("Action");
    }

    IEnumerator Action()
    {
        yield return new WaitForSeconds(delay);
        Explossion();
    }

    private void Explossion()
    {
        Instantiate(postEffect, transform.position, Quaternion.Euler(Vector3.zero));
        Instantiate(explSnd, transform.position, Quaternion.Euler(Vector3.zero));
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            float distance = Vector3.Distance(transform.position, player.transform.position);
            // Damage falls off linearly over a fixed 5-unit range: energy 10 at 2 units gives (5 -
            // 2) * 10 = 30.
            if (distance < 5)
            {
                int damage = (int)((5 - distance) * energy);

                // Players lose health directly; animals take damage through GetHit.
                player.GetComponent<Player>().health -= damage;
            }
        }

        {
            GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");
            foreach (GameObject animal in animals)
            {
                float distance = Vector3.Distance(transform.position, animal.transform.position);
                if (distance < 5)
                {
                    int damage = (int)((5 - distance) * energy);

                    animal.GetComponent<AnimalBotController>().GetHit(damage);
                }
            }

            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        // Destroy takes effect at the end of the frame, so the tag checks below still run after a
        // bullet explodes.
        if (isBullet)
            Explossion();
        if (transform.tag == "PlayerBullet")
        {
            if (coll.gameObject.tag == "tank")
            {
                coll.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
            if (coll.gameObject.tag == "Helic")
            {
                coll.gameObject.GetComponent<Rigidbody>().useGravity = true;
                // A hit Helic gets gravity and fire effects parented to it at random offsets, and
                // its move and fire scripts are disabled.
                for (int i = 0; i < Random.Range(1, 5); i++)
                {
                    GameObject fire = Instantiate(Resources.Load("Fx_fire"), coll.gameObject.transform.position + new Vector3(Random.Range(0, 5), 0, Random.Range(-5, 5)), Quaternion.identity) as GameObject;
                    fire.transform.parent = coll.gameObject.transform;
                }
                coll.gameObject.GetComponent<helicmove>().enabled = false;
                coll.gameObject.GetComponentInChildren<helicfire>().enabled = false;
            }
        }
    }
}
