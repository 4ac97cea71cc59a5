using UnityEngine;

public class Coin : MonoBehaviour
{
    float _a;
    float _y;
    public int addMoney;
    // Use this for initialization
    void Start () {
        _y = transform.position.y;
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
        _a += Time.deltaTime*2f;
        transform.position = new Vector3(transform.position.x, _y + Mathf.Sin(_a) * 0.125f, transform.position.z);
        transform.Rotate(new Vector3(0, 0, 150) * Time.deltaTime);
    }
}
