/*
 * Holds health for either the human player or a bot. Start gives a bot 40 health (80 for a car)
 * and records that as maxhealth; the player gets 10000. While hit is set, Update counts timer down
 * and then hides the shared health bar. SetActive switches the controller that matches the kind of
 * unit.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public bool isBot;

    public int health;
    public int maxhealth;
    public bool hit;
    public float timer;
    public bool isCar;

    // Use this for initialization
    void Start()
    {
        if (isBot)
        {
            health = 40;
            if (isCar)
                health *= 2;
            maxhealth = health;
        }
        else
		{
			health = 10000;
		}
    }

    // Update is called once per frame
    void Update()
    {
        // timer is counted down in seconds of scaled time, so the bar stays visible for as long as
        // whoever sets hit puts into timer.
        if (hit)
            if (timer > 0)
                timer -= Time.deltaTime;
            else
            {
                GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
                hit = false;
            }
    }

    public void SetActive(bool on)
    {
        if (isBot)
        {
            GetComponent<ShootingBotController>().isActive = on;
            GetComponent<ShootingBotController>().Resume();
        }
        else
            GetComponent<PlayerController>().isActive = on;
    }



}
