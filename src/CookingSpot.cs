/*
 * A campfire's trigger: while the player stands in it, GameController.Cook can fry meat and the
 * cook button shows. It sits on the campfire spots of the scene and on the Campfire building.
 */
using UnityEngine;

public class CookingSpot : MonoBehaviour
{
    public GameController gc;
    void Awake() { gc = GameController.Instance; }
    void OnTriggerEnter(Collider other) { if (other.CompareTag("Player")) Set(true); }
    void OnTriggerExit(Collider other) { if (other.CompareTag("Player")) Set(false); }
    void Set(bool on) { gc.canCook = on; gc.CookButton.SetActive(on); }
}
