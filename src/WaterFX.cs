/*
 * Applies water effects while the tracked transform is below height zero. Player energy drains
 * first, then health once energy has gone negative, and water audio replaces the footstep sound.
 * Both sounds switch back when the transform rises above the surface.
 */
using UnityEngine;

public class WaterFX : MonoBehaviour
{
    public Animator anim;
    public Transform tr;
    public AudioSource sndWaterFX;
    public AudioSource sndSteps;
    PlayerData pld;

    Rigidbody rb;
    void Awake()
    {
        rb = GameObject.Find("FPSController").GetComponent<Rigidbody>();
        pld = GameObject.Find("GameController").GetComponent<PlayerData>();
    }

    float th;
    public AudioSource sndDamage;
    public Faderr faderRed;
    void Update()
    {
        // th is set to exactly zero on the frame it passes one second. That is the only frame the
        // red fade and damage sound below can play, so they fire roughly once per second.
        th += Time.deltaTime;
        if (th > 1f)
        {
            th = 0f;
        }
        if (tr.position.y < 0f)
        {
            // Nothing drains while the controller's rigidbody has gravity turned off.
            if (rb.useGravity)
            {
                pld.energyCurrent -= 10f * Time.deltaTime;
                if (pld.energyCurrent < 0f)
                {
                    pld.healthCurrent -= 7f * Time.deltaTime;
                    if (th == 0f)
                    {
                        faderRed.StartFade();
                        sndDamage.Play();
                    }
                }
            }

            if (sndWaterFX.volume == 0f)
            {
                sndWaterFX.volume = 1f;
            }
            if (sndSteps.volume == 1f)
            {
                sndSteps.volume = 0f;
            }
        }
        else
        {
            if (sndWaterFX.volume == 1f)
            {
                sndWaterFX.volume = 0f;
            }
            if (sndSteps.volume == 0f)
            {
                sndSteps.volume = 1f;
            }
        }
    }
}
