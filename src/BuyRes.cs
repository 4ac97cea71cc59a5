/*
 * Shop entry that shows an item's sprite, name, price and bundle size, and trades coins from
 * GameController.scores for count units of itemt.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyRes : MonoBehaviour
{
	public GameController gc;
	public Image imgRes;
	public Text txtRes;
	public Text txtCount;
	public Text txtCost;
	public ItemType itemt;
	public int count;
	public int cost;
	public string txt;
	public Sprite sp;

	void Awake()
	{
		imgRes.sprite = sp;
		txtRes.text = ItemsSetup.Instance.GetName(itemt);
		txtCost.text = cost.ToString ();
		txtCount.text = "x" + count.ToString ();
	}

	/// <summary>
	/// Buys only when scores cover the whole cost. With count 3 and cost 10, LootTheItem runs three
	/// times and 10 coins are removed.
	/// </summary>
	public void BuyR()
	{
		if (gc.scores >= cost) {
			for (int i = 0; i < count; i++) {
				gc.LootTheItem (itemt);
			}
			gc.scores = gc.scores - cost;
		}
	}
}
