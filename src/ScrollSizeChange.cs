/*
 * Forces the scrollbar handle size to zero after each frame's updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSizeChange : MonoBehaviour {

	Scrollbar scroll;

	void Start () {
		scroll = GetComponent<Scrollbar> ();
	}
	
	void LateUpdate () {
		scroll.size = 0;
	}
}
