/*
 * Generic drag behaviour for a UI object. On begin it records the object's position and parent,
 * moves it under a lazily created floatingParent, and stops it blocking raycasts so targets
 * beneath receive the drop. While dragging, it follows the pointer. The static itemBeingDragged is
 * what InventorySlot reads when an object is dropped on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public static GameObject itemBeingDragged;

	Vector3 startPosition;
	Transform startParent;

	CanvasGroup _canvasGroup;
	private CanvasGroup canvasGroup {
		get {
			if (_canvasGroup == null) {
				_canvasGroup = GetComponent <CanvasGroup> ();
			}
			return _canvasGroup;
		}
	}

	Transform _floatingParent;

	public Transform floatingParent {
		get {
			if (_floatingParent == null) {
				GameObject itemDragParent = new GameObject ("floatingParent");
				// The holder is placed three levels above this object, so the hierarchy needs at
				// least that depth.
				itemDragParent.transform.parent = transform.parent.parent.parent;
				_floatingParent = itemDragParent.transform;
			}
			return _floatingParent;
		}
	}


	public void OnBeginDrag (PointerEventData eventData) {
		itemBeingDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;
		transform.SetParent (floatingParent);
		canvasGroup.blocksRaycasts = false;
	}

	public void OnDrag (PointerEventData eventData) {
		transform.position = new Vector3 (eventData.position.x, eventData.position.y);
	}

	public void OnEndDrag (PointerEventData eventData) {
		itemBeingDragged = null;
		canvasGroup.blocksRaycasts = true;

		// If the object is still under floatingParent, no drop target took it, so its start parent
		// and position are restored.
		if (transform.parent == floatingParent) {
			transform.position = startPosition;
			transform.SetParent (startParent);
		}
	}
}
