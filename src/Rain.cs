/*
 * Alternates rain spells and dry spells on its own timer, switching both particle systems and the
 * sound on and off. It holds the rain back while UnderwaterCamera reports the camera under water.
 */
using UnityEngine;

public class Rain : MonoBehaviour {


	public Transform trCamera;
	public ParticleSystem prain;
    public ParticleSystem prain2;
	public AudioSource aus;

	public bool on=true;
	public float timer=0.25f;

	float t;
	public UnderwaterCamera underwater;


	void Awake() {
		underwater=FindObjectOfType<UnderwaterCamera> ();
        // Random.Range with ints excludes the upper bound, so the first spell lasts 30 to 179
        // seconds.
        timer = Random.Range(30,180);

    }
			
	void Update () {
		t += Time.deltaTime;
		if (on) {
			if (underwater.isUnder) {
				prain.Stop ();
                prain2.Stop();
                prain.enableEmission = false;
                prain2.enableEmission = false;
                prain.gameObject.SetActive(false);
			} else {
                prain.gameObject.SetActive(true);
                prain.Play ();
                prain2.Play();
                prain.enableEmission = true;
                prain2.enableEmission = true;
            }
            // Only prain follows the camera, held at height 195.
            prain.transform.position = new Vector3 (trCamera.position.x, 195, trCamera.position.z);
			aus.volume = 1;
			if (t >= timer) {
				t = 0;
                timer = Random.Range(30, 180);
                prain.enableEmission = false;
                prain2.enableEmission = false;
                on = false;
			}
		} else {
			if (t >= timer) {
				t = 0;
                // This sets the next rain spell to 30 to 59 seconds; the value picked when rain
                // stops sets the dry spell.
                timer = Random.Range(30, 60);
                on = true;
                prain.enableEmission = true;
                prain2.enableEmission = true;
            }
			aus.volume = 0;
		}
	}
}
