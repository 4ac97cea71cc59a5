/*
 * Writes the player's health, energy, food and oxygen as current/max text, plus the gold score,
 * into five UI labels whenever UpdateStats is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfoGrid : MonoBehaviour {

    public Text Health;
    public Text Energy;
    public Text Food;
    public Text Oxygen;
    public Text Gold;
    
	void Start () {
    }
	
    public void UpdateStats()
    {
        // Format index 0 is the unused label, so the text is current/max with current truncated:
        // 73.6 of 100 shows 73/100.
        Health.text = string.Format("{1}/{2}", "Health", ((int)GameController.Instance.playerData.healthCurrent).ToString(), GameController.Instance.playerData.healthMax);
        Energy.text = string.Format("{1}/{2}", "Energy", ((int)GameController.Instance.playerData.energyCurrent).ToString(), GameController.Instance.playerData.energyMax);
        Food.text = string.Format("{1}/{2}", "Food", ((int)GameController.Instance.playerData.fulnessCurrent).ToString(), GameController.Instance.playerData.fulnessMax);
        Oxygen.text = string.Format("{1}/{2}", "Oxygen", ((int)GameController.Instance.playerData.oxygenCurrent).ToString(), GameController.Instance.playerData.oxygenMax);
        Gold.text = string.Format("{0}", GameController.Instance.scores.ToString());
    }
	
	void Update () {
	
	}
}
