using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler {

	public GameObject item {
		get {
			//if there is any child of this gameobject on the slot (an item = child)
			if (transform.childCount > 0) {
				return transform.GetChild (0).gameObject;
			}
			return null;
		}
	}

	public void OnDrop (PointerEventData eventData) {
		//check if there is an item already on the slot
		if (item == null) {
			Debug.Log ("itemBeingDragged - " + InventoryDragHandler.itemBeingDragged.name);
			//if not then set the parent of item to this slot
			InventoryDragHandler.itemBeingDragged.transform.SetParent (transform);
		} else {
			//if yes - do smth with them, join, 
			JoinItems (item, InventoryDragHandler.itemBeingDragged);
		}
	}

	void JoinItems (GameObject go1, GameObject go2) {
		Debug.Log ("Do join of " + go1 + " + " + go2);
	}
}
