using UnityEngine;

public class rotateHelic : MonoBehaviour {
    public float speed;
    // Use this for initialization
    void Start () {
        speed = 12;
    }
	
	// Update is called once per frame
	void Update () {
       transform.Rotate(0f, speed, 0);
    }
}
