/*
 * Grants reward coins. It rounds the value GBNHZinit.GetDelay returns for "reward" plus this
 * object's GBNHZbtnReward.rewardType and adds it to scores.
 */
using UnityEngine;
using Assets.Scripts.TELVAFEN;
using UnityEngine.UI;
public class ShopReward : MonoBehaviour {


	public void AddMoney () {
		GBNHZbtnReward button = GetComponent<GBNHZbtnReward>();
		int reward =Mathf.RoundToInt(GBNHZinit.GetDelay("reward" + button.rewardType));
		GameController.Instance.scores += reward;
	}
}
