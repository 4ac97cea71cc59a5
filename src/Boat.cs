/*
 * Lets the player ride a boat. Entering its trigger boards the player, FixedUpdate turns input
 * into force and torque, and Update pins the player 0.3 units above the hull. Leaving goes through
 * SetInBoatFalse, usually via BoatBtn, which starts a 5-second timer. OnTriggerEnter ignores the
 * player until that timer reaches 0, so the player is not re-boarded right away. The exit button
 * is shown and hidden by scaling it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Boat : MonoBehaviour
{

    public float timer = 0;
    public float speed = 0;
    public float speedRot = 0;
    private Rigidbody rb;
    public Transform pltr;
    public bool inBoat = false;
    public GameObject btn;
    
    public void SetInBoatFalse()
    {
        // Starts the re-boarding cooldown and restores gravity and head bob, which boarding turned
        // off.
        timer = 5;
        inBoat = false;
        pltr.GetComponent<Rigidbody>().useGravity = true;
        pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
        btn.transform.localScale = new Vector3(0, 0, 0);
    }
    
    
    void Awake()
    {
        btn = GameObject.Find("BOATBTN");
        // Both objects are found by name, so the scene must contain them.
        pltr = GameObject.Find("FPSController").transform;
        
        rb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Boarding requires the cooldown to be exactly 0, which Update's clamp guarantees once it
        // expires.
        if (col.CompareTag("Player") && timer == 0)
        {
            inBoat = true;
            pltr.GetComponent<AudioSource>().enabled = false;
            pltr.GetComponent<Rigidbody>().useGravity = false;
            pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
            btn.transform.localScale = new Vector3(1, 1, 1);
            // Matches the player's yaw to the boat and gives the button this boat so it can undo
            // the boarding.
            pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
            btn.GetComponent<BoatBtn>().boat = gameObject;
        }
    }

    void FixedUpdate()
    {
        if (inBoat)
        {
            // Axis values within ±0.3 are ignored as a dead zone.
            if (Mathf.Abs(CrossPlatformInputManager.GetAxis("Vertical")) > 0.3f)
            {
                pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
                rb.AddForce(transform.forward * speed * CrossPlatformInputManager.GetAxis("Vertical"));
            }
            if (Mathf.Abs(CrossPlatformInputManager.GetAxis("Horizontal")) > 0.3f)
            {
                pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
                rb.AddTorque(transform.up * speedRot * CrossPlatformInputManager.GetAxis("Horizontal"));   
            }
        }
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            // The timer is clamped to exactly 0 so OnTriggerEnter's equality test succeeds.
            timer = 0;
        }
        if (inBoat)
        {
            // Gravity is off while aboard, so the player is moved each frame to stay on the boat.
            pltr.position = transform.position + new Vector3(0, 0.3f, 0);
        }
    }
}
