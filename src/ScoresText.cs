using UnityEngine;
using UnityEngine.UI;

public class ScoresText : MonoBehaviour {

	Text txt;

	void Awake () {

		txt = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () {

		UpdSc ();
	}

	public void UpdSc()
	{
		txt.text = GameController.Instance.scores.ToString();
	}
}
