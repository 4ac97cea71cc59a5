using UnityEngine;

public class prefabmaster : MonoBehaviour {

	public GameObject bloodman;
	public GameObject bloodwoman;
	public GameObject blood;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
