using UnityEngine;
using UnityEngine.UI;

public class TextLevel : MonoBehaviour {

	Text txt;
	void Awake () {

		txt = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () {
		
		txt.text = GameController.Instance.playerLVL.ToString();
	}
}
