/*
 * Draggable inventory button that carries an ItemType, a count shown in a child Text, and a using
 * type. The using type is read lazily from ItemsSetup unless it has been assigned. Dragging sets
 * the static itemBeingDragged, which InventoryPanel.OnDrop reads. At the end of that frame the
 * item stops blocking raycasts, so the panel beneath receives the drop; ending the drag restores
 * blocking. ItemClick dispatches on the using type to GameController actions or to count transfers
 * between the backpack, the hot panel and box panels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	InventoryPanel _parentInventory;

	/// <summary>
	/// Falls back to the nearest InventoryPanel up the hierarchy until a panel assigns itself
	/// through the setter, as AddItemButton does.
	/// </summary>
	public InventoryPanel parentInventory {
		get {
			if (_parentInventory == null) {
				_parentInventory = GetComponentInParent<InventoryPanel> ();
			}
			return _parentInventory;
		}
		set {
			_parentInventory = value;
		}
	}

	public ItemType type;

	ItemUsingType _usingType = ItemUsingType.NotSet;

	/// <summary>
	/// NotSet marks an unfilled value, so the first read copies the using type from ItemsSetup.
	/// type must already be set by then, or the lookup uses the wrong key.
	/// </summary>
	public ItemUsingType usingType {
		get {
			if (_usingType == ItemUsingType.NotSet) {
				_usingType = ItemsSetup.Instance.itemsDictionary [type].usingType;
			}
			return _usingType;
		}
		set {
			_usingType = value;
		}
	}

	int _count;

	public int count {
		get {
			return _count;
		}
		// Every assignment rewrites the child Text, even while the count is hidden.
		set {
			countText.text = value.ToString ();
			_count = value;
		}
	}

	bool _showCount;

	public bool showCountOnStart = true;

	public bool showCount {
		get {
			return _showCount;
		}
		set {
			countText.enabled = value;
			_showCount = value;
		}
	}

	Text _countText;

	public Text countText {
		get {
			if (_countText == null) {
				_countText = GetComponentInChildren<Text> ();
			}
			return _countText;
		}
	}

	public static InventoryItem itemBeingDragged;
	public Vector3 startPosition;
	public Transform startParent;

	CanvasGroup _canvasGroup;

	public CanvasGroup canvasGroup {
		get {
			if (_canvasGroup == null) {
				_canvasGroup = GetComponent<CanvasGroup> ();
			}
			return _canvasGroup;
		}
	}

	static Transform _floatingParent;

	public static Transform floatingParent {
		get {
			if (_floatingParent == null) {
				Canvas canvas = FindObjectOfType<Canvas> ();
				GameObject itemDragParent = new GameObject ("floatingParent");
				itemDragParent.transform.SetParent (canvas.transform, false); // NOTE: parent to canvas is critical for scaling!
				RectTransform rect = itemDragParent.AddComponent<RectTransform> ();
				_floatingParent = itemDragParent.transform;
			}
			return _floatingParent;
		}
	}

	public static bool canDrag;

	// Use this for initialization
	void Start () {
		// Weapon and tool types start with the count hidden and the text cleared; all other types
		// follow showCountOnStart.
		if (type == ItemType.Fists || type == ItemType.PickAxe || type == ItemType.Bow || type == ItemType.Axe || type == ItemType.Knife || type == ItemType.Sword) {
			showCount = false;
			countText.text = string.Empty;
		} else {
			showCount = showCountOnStart;
		}
	}

	public void OnBeginDrag (PointerEventData eventData) {
		itemBeingDragged = this;
		StartCoroutine (PrepareToDrag ());
	}

	/// <summary>
	/// Defers MakeItemFloating until the end of the frame in which the drag began.
	/// </summary>
	IEnumerator PrepareToDrag () {
		yield return new WaitForEndOfFrame ();

		itemBeingDragged.MakeItemFloating ();
	}

	public void MakeItemFloating () {

		startPosition = transform.position;
		startParent = transform.parent;
		// With raycasts passing through this button, the panel under the pointer receives OnDrop
		// instead of the button.
		canvasGroup.blocksRaycasts = false;
		
		Debug.Log ("PrepareToDrag : " + gameObject.name);
	}

	public void OnDrag (PointerEventData eventData) {
	}

	public void OnEndDrag (PointerEventData eventData) {
		itemBeingDragged = null;
		canvasGroup.blocksRaycasts = true;
	}

	public ItemStats itemStats;

	public void ItemClick () {

		switch (usingType) {
			case ItemUsingType.Eat:
			Eat ();
			break;

			case ItemUsingType.Use:
			Use ();
			break;

			case ItemUsingType.Equip:
			Equip ();
			break;

			case ItemUsingType.PlayPhrase:
			PlayPhrase ();
			break;

			case ItemUsingType.Loot:
			Loot ();
			break;

			case ItemUsingType.Poot:
			Poot ();
			break;

		}
	}

	public void Eat () {
		GameController.Instance.Eat (type);
	}

	public void Use () {
		GameController.Instance.CreateItem (type);
	}

	public void Equip () {
		GameController.Instance.Equip (type);
	}

	public void PlayPhrase () {
	}

	/// <summary>
	/// Loot and Poot pass this item's whole count to the receiving panel's UpdateItemCount and then
	/// remove the type from the source side. Poot clears the type from the backpack, the hot bar
	/// and the backpack box.
	/// </summary>
	public void Loot () {
		InventoryBackpackBox.Instance.UpdateItemCount (type, count);
		Box_pack.Instance.RemoveItem (type, true);
	}

	public void Poot () {
		Box_pack.Instance.UpdateItemCount (type, count);
		InventoryBackpack.Instance.RemoveItemFull (type);
		InventoryHotPanel.Instance.RemoveItem (type);
		InventoryBackpackBox.Instance.RemoveItem (type, true);
	}

}
