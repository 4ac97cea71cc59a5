/*
 * Heals a Player when the pos transform comes within one unit of this pack. The distance is
 * checked every tenth frame; on contact the pack plays a scene sound, adds addH to health capped
 * at 1000, and destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
    public int addH;
    public Player player;
    public Transform pos;

    // Update is called once per frame
    void Update()
    {
        if(Time.frameCount%10==0)
        if (Vector3.Distance(pos.position, transform.position) < 1f)
            {

                NearPlayer();
            }
    }

    void NearPlayer()
    {
        GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
        player.health += addH;
        // For example, health 950 plus addH 100 gives 1050, which is clamped to 1000.
        if (player.health > 1000)
            player.health = 1000;
        Destroy(gameObject);
    }
}
