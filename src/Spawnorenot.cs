/*
 * Sets Res_Man's MakeBotArroundPlayer true while a Player-tagged collider is inside, false when it
 * leaves.
 */
using UnityEngine;


public class Spawnorenot : MonoBehaviour {

	void OnTriggerExit (Collider other)
	{
		if (other.tag=="Player")
		{
			GameObject.FindObjectOfType<Res_Man>().MakeBotArroundPlayer=false;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag=="Player")
		{
			GameObject.FindObjectOfType<Res_Man>().MakeBotArroundPlayer=true;
		}
	}
}
