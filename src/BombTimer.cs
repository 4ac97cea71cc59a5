/*
 * Shows a "Bomb set" countdown in a Text label, truncated to whole seconds, e.g. 4.7 shows 4. At 1
 * or below it hides NonDynamiteMessage and restarts from 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombTimer : MonoBehaviour
{
    private Text txt;
    public bool setAct = false;
    GameController times = new GameController();

    public float timeLeftt = 5;

    void Awake()
    {
        txt = GetComponent<Text>();
        // Overrides the inspector value, so each countdown starts at 6.
        timeLeftt = 6;
    }

    // Update is called once per frame
    void Update()
    {
        TimerText();
    }

    public void TimerText()
    {
        timeLeftt -= Time.deltaTime;
        txt.text = ( "Bomb set  \n"+(int)timeLeftt);
        if (timeLeftt <= 1)
        {
            GameController.Instance.NonDynamiteMessage.SetActive(false);
            timeLeftt = 6;
        }
    }
}
