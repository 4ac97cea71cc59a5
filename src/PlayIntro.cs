/*
 * Caches the blur effect and Animator here; FinishCamera destroys both, then removes this
 * component itself.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class PlayIntro : MonoBehaviour {


	public BlurOptimized bo;
	public Animator a;

	void Start ()
	{
		bo = GetComponent<BlurOptimized> ();
		a = GetComponent<Animator> ();
	}

	public void FinishCamera()
	{
		if (bo != null) {
			Destroy (bo);
		}
		if (a != null)
			Destroy (a);

		Destroy (this);
	}
}
