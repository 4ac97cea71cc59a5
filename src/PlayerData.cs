/*
 * Tracks the player's health, energy, fullness, oxygen and water and mirrors them onto StatBar
 * indicators. UpdateStats is the periodic step: while gameState is Play it adds a per-tick delta
 * to each enabled stat, turns negative fullness, oxygen or water into health loss through
 * ChangeHealth, then clamps each stat and refreshes its bar. The Change* methods apply one-off
 * deltas and clamp at once. Awake fills current values from the max values, so the max values must
 * already be set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class PlayerData : MonoBehaviour
{
	public UnderwaterCamera underwaterCamera;
	public Animator redEffectAnimator;
	public WeaponController wc;
	public int numberofweapon;
	public ItemType typeofitem;
	

	// Score
	public int Score;

    public GameState gameState;

    public RecipeList recList;

	// Energy
	public bool useEnergy = true;
	public float energyRegenPerSecond = 2f;
	/// <summary>
	/// Per-call energy delta is the rate times the fixed timestep, cached on first read; e.g. 2 per
	/// second with a 0.02 s step adds 0.04 per UpdateStats call. Once the cache is nonzero, later
	/// edits to the rate are not picked up.
	/// </summary>
	private float energyRegenModifier {
		get {
			if(energyRegenStore==0) energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
			return energyRegenStore;
		}
	}
	private float energyRegenStore;

	public bool useFulness = true;
	public float fulnessRegenPerSecond = -0.2f;
	private float fulnessRegenModifier {
		get {
			if(fulnessRegenStore ==0) fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
			return fulnessRegenStore;
		}
	}
	private float fulnessRegenStore;

	/// <summary>
	/// Fraction of fulnessMax below which the hungry timer runs; with fulnessMax 100 the threshold
	/// is 30.
	/// </summary>
	public float hungryModifier = 0.3f;
	public string hungryText = "I am hungry";
	public float hungryTime = 20.0f;
	/// <summary>
	/// If left at 0, the first hungry UpdateFulness call posts the message at once.
	/// </summary>
	public float hungryTimer;

	// Oxygen
	public bool useOxygen = true;
	public float oxygenUnderRegenPerSecond = -3f;
	/// <summary>
	/// Used while the underwater camera reports being under; the other modifier is used above
	/// water.
	/// </summary>
	private float oxygenUnderRegenModifier {
		get {
			if(oxygenUnderRegenStore ==0) oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
			return oxygenUnderRegenStore;
		}
	}
	private float oxygenUnderRegenStore;

	public float oxygenOverRegenPerSecond = +11f;
	private float oxygenOverRegenModifier {
		get {
			if(oxygenOverRegenStore ==0) oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
			return oxygenOverRegenStore;
		}
	}
	private float oxygenOverRegenStore;

	//// Thirst
	public bool useWater = true;
	public float waterRegenPerSecond = -0.2f;
	private float waterRegenModifier {
		get {
			if(waterRegenStore ==0) waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
			return waterRegenStore;
		}
	}
	private float waterRegenStore;

	// Current stats
	public float healthMax;
	public float healthCurrent;
	public float energyMax;
	public float energyCurrent;
	public float fulnessMax;
	public float fulnessCurrent;
	public float oxygenMax;
	public float oxygenCurrent;	
	public float waterMax;
	public float waterCurrent;

	//  Indicators
	public StatBar barHealth;
	public StatBar barEnergy;
	public StatBar barFulness;
	public StatBar barOxygen;
	public StatBar barWater;
	public StatBar barHPobj;
	public Text WeaponStats;

	//  underwater
	public GameObject goBarOxygen;

	private PlayerController playerController;

	public List<int> counterKilled;
	public List<int> counterGathered;
		


	void Awake() 
	{
		// One zero-filled slot per name in each enum.
		counterKilled = Enumerable.ToList(new int[System.Enum.GetNames(typeof(BotType)).Length]);
		counterGathered = Enumerable.ToList(new int[System.Enum.GetNames(typeof(ItemType)).Length]);
		// Player current stats
		healthCurrent = healthMax;
		energyCurrent = energyMax;
		fulnessCurrent = fulnessMax;
		oxygenCurrent = oxygenMax;
		waterCurrent = waterMax;

		// and indicators
		barHealth.SetMax((int)healthMax);
		barHealth.SetCurrent((int)healthCurrent);

		// Each bar gets its max before its current value because SetCurrent clamps against pmax.
		barEnergy.SetMax((int)energyMax);
		barEnergy.SetCurrent((int)energyCurrent);

		barFulness.SetMax((int)fulnessMax);
		barFulness.SetCurrent((int)fulnessCurrent);

		barOxygen.SetMax((int)oxygenMax);
		barOxygen.SetCurrent((int)oxygenCurrent);

		wc = GameController.Instance.weaponController;




		// The water bar is optional, so it is null-checked here and in UpdateWater.
		if(barWater)
		{
			barWater.SetMax((int)waterMax);
			barWater.SetCurrent((int)waterCurrent);
		}

		playerController = GameObject.FindObjectOfType<PlayerController>();
	}

	public void UpdateWeaponBullet()
	{
		// Shows bullets in the magazine against the product of bulletsMag and bulletsMagSize; e.g.
		// 12, 3 and 30 give "12 / 90".
		int currentbullet = wc.weapons[numberofweapon].bulletsInMag;
		int maxbullet = wc.weapons[numberofweapon].bulletsMag*wc.weapons[numberofweapon].bulletsMagSize;
		WeaponStats.text = currentbullet.ToString()+" / "+maxbullet.ToString();
	}

	// Updating stats
	public void UpdateStats()
	{
		// Damage from the drains below goes through ChangeHealth, which runs UpdateHealth itself.
		UpdateHealth();

		if(gameState == GameState.Play)
		{
			
			if(useEnergy)
			{
				energyCurrent += energyRegenModifier;
			}

			if(useFulness)
			{
				fulnessCurrent += fulnessRegenModifier;
				// Fullness is clamped to 0 only in UpdateFulness below, so once empty each call
				// leaves just the per-tick drain as damage; with -0.2 per second and a 0.02 s
				// step, 0.004 health per call.
				if (fulnessCurrent < 0f)
				{
					ChangeHealth(fulnessCurrent);
				}
			}

			if(useOxygen)
			{
				if(underwaterCamera.isUnder)
				{
					oxygenCurrent += oxygenUnderRegenModifier;
				}
				else
				{
					oxygenCurrent += oxygenOverRegenModifier;
				}

				// Same pattern: with -3 per second underwater and a 0.02 s step, an empty tank
				// costs 0.06 health per call.
				if(oxygenCurrent<0)
				{
					ChangeHealth(oxygenCurrent);
				}
			}

			if(useWater)
			{
				waterCurrent += waterRegenModifier;
				if(waterCurrent <0)
				{
					ChangeHealth(waterCurrent);
				}
			}
		}


		UpdateWeaponBullet();
		UpdateEnergy();
		UpdateFulness();
		UpdateOxygen();
		UpdateWater();

	}

	public void UpdateHealth()
	{
		healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
		barHealth.SetCurrent((int)healthCurrent);

		if(healthCurrent<=0)
		{
			
			// At 0 health with timeScale at 0 or the controller inactive, nothing happens and the
			// check repeats on the next call.
			if(Time.timeScale>0 && playerController.isActive)
			{
				playerController.Death();
			}
		}
	}

	public void UpdateEnergy()
	{
		energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
		barEnergy.SetCurrent((int)energyCurrent);
	}

	public void UpdateFulness()
	{
		fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
		// The timer is not reset when fullness recovers, so the next hungry spell resumes the
		// countdown where it stopped.
		if(fulnessCurrent < hungryModifier*fulnessMax)
		{
			hungryTimer -= Time.fixedDeltaTime;
			if (hungryTimer <= 0.0f)
			{
				GameController.Instance.lootJournal.AddText(hungryText, true);
				hungryTimer = hungryTime;
			}
		}
		barFulness.SetCurrent((int)fulnessCurrent);
	}

	public void UpdateOxygen()
	{
		oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
		barOxygen.SetCurrent((int)oxygenCurrent);
	}

	public void UpdateHpObh(int health)
	{
		barHPobj.SetCurrent(health);
	}

	public void UpdateWater()
	{
		waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
		if(barWater)
			barWater.SetCurrent((int)waterCurrent);
	}

	// _____________ PUBLIC FUNCTIONS TO MODIFY PARAMETERS

	public void ChangeHealth(float amount)
	{
		if (amount< 0) // if we have lost some points, play red damage feedback
		{
			redEffectAnimator.SetTrigger("AnimateRed");
		}
		else
		if (amount>0) // if we get health points, do feedback green
		{
			redEffectAnimator.SetTrigger("AnimateGreen");
		}

		// A zero amount plays no effect but still re-clamps and refreshes the bar.
		healthCurrent += amount;
		UpdateHealth();
	}

	public void ChangeEnergy(float amount)
	{
		if(useEnergy)
		{
			energyCurrent += amount;
			UpdateEnergy();
		}
	}

	public void ChangeFulness(float amount)
	{
		if(useFulness)
		{
			fulnessCurrent += amount;
			// Damage is this call's amount, not the deficit; e.g. fullness 1 and amount -3 leaves
			// -2 and deals 3 health.
			if(fulnessCurrent < 0 && amount < 0)
			{
				ChangeHealth(amount);
			}
			UpdateFulness();
		}
	}

	public void ChangeOxygen(float amount)
	{
		if(useOxygen)
		{
			oxygenCurrent += amount;
			if(oxygenCurrent < 0 && amount < 0)
			{
				ChangeHealth(amount);
			}
			UpdateOxygen();
		}
	}

	public void ChangeWater(float amount)
	{
		if (useWater)
		{
			waterCurrent += amount;
			if (waterCurrent < 0 && amount < 0)
			{
				ChangeHealth(amount);
			}
			UpdateWater();
		}
	}

	public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
	{
		// Health is changed first, so damage from later stats going negative is added after it.
		ChangeHealth(health);
		ChangeEnergy(energy);
		ChangeFulness(fulness);
		ChangeOxygen(oxygen);
		ChangeWater(water);
	}
}
