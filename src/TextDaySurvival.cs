using UnityEngine;
using UnityEngine.UI;
public class TextDaySurvival : MonoBehaviour {

	Text txt;
	public DayNightSurvival days;

	void Awake () {

		txt = GetComponent <Text>();
	}
	
	// Update is called once per frame
	void Update () {
		
		txt.text = "You survived " + days.day.ToString() + " days" ;
	}
}
