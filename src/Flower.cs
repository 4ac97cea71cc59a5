/*
 * Grows the flower in width over its first 50 one-second ticks, holds it at full size, then
 * shrinks and removes it. Meanwhile it sets the linked tree's first loot count: 1 while growing or
 * wilting, 2 at full size. It also tracks a value proportional to its size. If treec is gone, it
 * applies that value to all five player stats and destroys itself.
 */
using UnityEngine;

public class Flower : MonoBehaviour {

	public TreeController treec;
	public float tlife;
	public float gethealthmax;
	public float gethealthcur;
	public int ilife;
	void Awake () {
		tlife = 0;
		ilife = 0;
		transform.localScale = new Vector3(0, 1, 1);
	}
	
	void Update () {
		tlife += Time.deltaTime;
		if(tlife > 1)
		{
			tlife = 0;
			ilife++;
			if(treec == null)
			{
				GameController.Instance.playerData.ChangeStats(gethealthcur, gethealthcur, gethealthcur, gethealthcur, gethealthcur);
				Destroy(gameObject);
				return;}
			if(ilife < 50) 
			{
				treec.loot.ingredients[0].count = 1;
				transform.localScale = new Vector3(ilife/50f, 1, 1);
			} else if(ilife > 150) {
				treec.loot.ingredients[0].count = 1;
				transform.localScale = new Vector3(1f - (ilife-150)/50f, 1, 1);
			} else {
				treec.loot.ingredients[0].count = 2;
			}
			// Y and Z follow x but never go below half, so x 0.5 gives 0.75. gethealthcur
			// truncates x*gethealthmax, for example 0.5*30 = 15.
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x*0.5f+0.5f, transform.localScale.x * 0.5f+0.5f);
			gethealthcur = (int)(transform.localScale.x*gethealthmax);
			if( ilife > 200){Destroy(gameObject);}
		}
	
	}
}
