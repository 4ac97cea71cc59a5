/*
 * Trigger on the rod tip that decides what a cast hit. Water disables the tip and starts the rod's
 * bite countdown. Anything other than the player disables the tip, clears fishIsCaught and
 * releases the rod. The tip starts disabled.
 */
using UnityEngine;

public class Fishing : MonoBehaviour {
	public Weapon fishingRodWeapon;
	public Collider tipCollider;
	public string waterLayerName = "Water";
	
	// Use this for initialization
	void Start () {
		if (tipCollider == null)
		{
			tipCollider = GetComponent<Collider>();
		}
		tipCollider.enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log ("Fishing tip triggers with "+other.name);
		if( other.gameObject.layer == LayerMask.NameToLayer(waterLayerName) )
		{
			tipCollider.enabled = false;
			// With an integer fishTime of 5, Random.Range(1, 5) adds 1 to 4, so the countdown
			// starts between 6 and 9.
			fishingRodWeapon.fishTimer = fishingRodWeapon.fishTime + Random.Range(1, fishingRodWeapon.fishTime);
		}
		else if( other.tag != "Player" )
		{
			tipCollider.enabled = false;
			fishingRodWeapon.fishIsCaught = false;
			fishingRodWeapon.ReleaseBow();
		}
	}
}
