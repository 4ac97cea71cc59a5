/*
 * Flies the object between objects tagged WP. Start picks a random waypoint. Each physics step
 * turns the object toward it, and every fifth frame adds an impulse of strength 0 or 1 toward it.
 * Entering a waypoint's trigger picks another one.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
    public GameObject[] WP;
    public GameObject currWP;
    public Vector3 force;
    public bool isActive;
    int i;
    // Use this for initialization
    void Start()
    {

        this.WP = GameObject.FindGameObjectsWithTag("WP");
        currWP = this.WP[Random.Range(0, this.WP.Length)];
        this.transform.LookAt(currWP.transform);
    }

    void FixedUpdate()
    {
		if (isActive) {
			this.transform.LookAt (currWP.transform);
			if ((Time.frameCount % 5) == 1)
				if (currWP != null) {
					force = currWP.transform.position - this.transform.position;
					force.Normalize ();

					// The integer Random.Range(0, 2) returns 0 or 1, so about half of these pushes
					// add no force.
					transform.GetComponent<Rigidbody> ().AddForce (force * Random.Range (0, 2), ForceMode.Impulse);
				}
		}
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "WP")
            do currWP = this.WP[Random.Range(0, this.WP.Length)];
            while (currWP == other.gameObject && this.WP.Length > 1);
    }

}
