/*
 * Spawns bot prefabs around this object, either once at start or repeatedly on a timer, with each
 * spawn gated by the shared GameController's CanMakeBot check.
 */
using UnityEngine;

public class BotAdder : MonoBehaviour
{
    public float radius;
    public float botTimeDelay;
    public GameObject bot;
    public bool makeNewBots;

    private GameController gm;

    private float _t;

	// Use this for initialization
	void Start ()
	{
	    gm = GameController.Instance;

	    if (makeNewBots)
	    {
	        _t = botTimeDelay;
	    }
	    else
	    {
	        MakeBot();
	    }
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (makeNewBots)
	    {
	        _t -= Time.deltaTime;
	        if (_t <= 0)
	        {
	            _t = botTimeDelay;

                MakeBot();
	        }
	    }
		
	}

    void MakeBot()
    {
        if (gm.CanMakeBot())
        {
            // The random XZ offset lies in a square of half-width radius, so radius 5 gives x and
            // z each in -5 to 5, and the bot also gets a random yaw.
            var offset = new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
            Instantiate(bot, transform.position + offset, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
        }
    }
}
