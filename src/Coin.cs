/*
 * Collectible coin that bobs and spins in place and, when the object named FPSController touches
 * it, adds money, refreshes the score, plays a sound and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    float phase;
    float startY;
    public int addMoney;
    // Use this for initialization
    void Start () {
        startY = transform.position.y;
        transform.Rotate(90, 0, 0);
    }
	
    void OnTriggerEnter(Collider coll){
            if (coll.name == "FPSController")
            {
                coll.gameObject.GetComponent<PlayerController>().money += addMoney;
                coll.GetComponent<PlayerController>().UpdateScore();
                GameObject.Find("sndCoin").GetComponent<AudioSource>().Play();
                Destroy(gameObject);
            }
    }

	// Update is called once per frame
	void Update () {
        phase += Time.deltaTime*2f;
        // Phase grows 2 radians per second, so the coin rises and falls 0.125 around its starting
        // height about every 3.14 seconds.
        transform.position = new Vector3(transform.position.x, startY + Mathf.Sin(phase) * 0.125f, transform.position.z);
        transform.Rotate(new Vector3(0, 0, 150) * Time.deltaTime);
    }
}
