/*
 * Controls a choppable resource object such as a tree or rock. Each call to ChangeHealth lowers
 * its health and shows the shared HP bar for five seconds. At zero health it waits timeToLive
 * seconds, then grants loot, 10 score and 10 XP, and either removes the object or resets it.
 * Objects flagged isWater skip health and pay out loot on every call. Loot comes either from the
 * loot recipe's ingredient counts or from random rolls.
 */
using UnityEngine;
using System.Collections;

public class TreeController : MonoBehaviour
{
	public bool isWater = false;

	public int treeHealth;
	public int treeHealthMax = 5;
	public int speed = 8;
	public float timeToLive = 10f;

	private bool isAlive = true;
	public bool destroyImmediately = true;

	public Object log;
	public Object coconut;
	private int buffhealth;

	private bool hit;

	public bool isFinite = false;
	public bool isRandom = false;
	private Rigidbody rbody;
	private bool hasFruits = true;
	private float timer;
	private Vector3 offset;

	public CraftingRecipe loot;

	public AudioSource chopSound;

	void Start()
	{
		rbody = GetComponent<Rigidbody>();
		if (rbody != null)
			rbody.isKinematic = true;
		// Forcing timeToLive to zero makes DestroyTree's wait end almost at once. It also bypasses
		// the branch that lets the object fall under physics.
		if (destroyImmediately)
			timeToLive = 0;

		treeHealth = treeHealthMax;

		// what resource tag it is
		gameObject.tag = "Tree";
	}
	public void ChangeHealth(int amount)
	{
		if (isWater)
		{
			TakeLoot();
		}
		else
		{
			// A negative amount chops. Health is not clamped, so it can drop below zero, which
			// still counts as dead.
			treeHealth += amount;

			UpdateHealth();

			GameController.Instance.playerData.barHPobj.gameObject.SetActive(true);
			GameController.Instance.playerData.barHPobj.SetMax(treeHealthMax);
			GameController.Instance.playerData.barHPobj.SetCurrent(treeHealth);

			if (chopSound != null)
				chopSound.Play();
		}
	}

	void Update()
	{
		// Hides the shared bar once five seconds pass without a hit, because every hit resets
		// timer to 5 in UpdateHealth.
		if (hit)
		{
			if (timer > 0)
				timer -= Time.deltaTime;
			else
			{
				GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
				hit = false;
			}
		}
	}
	void UpdateHealth()
	{
		timer = 5f;
		hit = true;

		// This uses integer division: with treeHealthMax 5 the threshold is 2, so fruit drops once
		// health reaches 2 or less.
		if (treeHealth <= treeHealthMax / 2 && hasFruits == true)
		{
			hasFruits = false;
			DropFruits();
		}

		// isAlive stops further hits during the wait from starting a second DestroyTree coroutine.
		if (treeHealth <= 0 && isAlive == true)
		{
			if (destroyImmediately == true)
			{
			}
			else
			{
				if (rbody != null)
				{
					rbody.isKinematic = false;
					rbody.AddForce(transform.forward * speed);
				}
			}
			isAlive = false;
			StartCoroutine(DestroyTree());
		}
	}

	void DropFruits()
	{
		if (coconut != null)
		{
			offset = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Instantiate(coconut, transform.position + offset, Quaternion.identity);
			offset = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Instantiate(coconut, transform.position + offset, Quaternion.identity);
			offset = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
			Instantiate(coconut, transform.position + offset, Quaternion.identity);
		}
	}

	IEnumerator DestroyTree()
	{
		yield return new WaitForSeconds(timeToLive);
		TakeLoot();
		GameController.Instance.playerData.barHPobj.gameObject.SetActive(false);
		GameController.Instance.scores += 10;
		GameController.Instance.PlayerXPAdd(10);

		try
		{
			GameController.Instance.buildsaver.ClearBuild(gameObject);
		}
		catch
		{
			Destroy(gameObject);
		}

		// Finite sources stay in the scene with full health and can be chopped again.
		if (isFinite)
		{
			treeHealth = treeHealthMax;
			isAlive = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}
	private void TakeLoot()
	{
		if (!isRandom)
		{
			foreach (CraftingIngredient i in loot.ingredients)
			{
				for (int c = 0; c < i.count; c++)
				{
					GameController.Instance.LootTheItem(i.type);
				}
			}
		}
		else
		{
			// Random.Range on ints excludes the maximum, so stone rolls 0 to 3 while iron, flint
			// and charcoal roll -1, 0 or 1. A -1 or 0 roll runs no loop and gives nothing; for
			// example, rolls 2, -1, 1, 0 yield two stone and one flint.
			int stn = Random.Range(0, 4);
			int iron = Random.Range(-1, 2);
			int flint = Random.Range(-1, 2);
			int carb = Random.Range(-1, 2);

			for (int c = 0; c < stn; c++)
			{
				GameController.Instance.LootTheItem(ItemType.Stone);
			}
			for (int c = 0; c < iron; c++)
			{
				GameController.Instance.LootTheItem(ItemType.Iron);
			}
			for (int c = 0; c < flint; c++)
			{
				GameController.Instance.LootTheItem(ItemType.Flint);
			}
			for (int c = 0; c < carb; c++)
			{
				GameController.Instance.LootTheItem(ItemType.Charcoal);

			}
		}
	}


}
