/*
 * Shows GameController's dynamite message when activate is called.
 */
using UnityEngine;
public class DinamiteScript : MonoBehaviour {

	public void activate() {
        GameController.Instance.DynamiteMessage.SetActive(true);
    }
}
