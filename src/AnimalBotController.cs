/*
 * Drives a roaming animal or fish bot in FixedUpdate while the game state is Play. It wanders at
 * random, and inside distToFollow it chases or flees the player, dealing melee damage on a
 * cooldown. It despawns when too far from the player or when held at a border. GetHit, called by
 * Arrow, lowers health; at zero, Death grants score, XP and loot and drops the body under gravity,
 * and DelayedDestroy removes it six seconds later. Each removal path takes the bot out of
 * SpawnAnimalBot.Bots and its parent's SpawnAnimalBot.bots list, so the parent must carry a
 * SpawnAnimalBot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class AnimalBotController : MonoBehaviour
{
	[Header ("Тип бота")]
	public BotTypeT botType;
    /// <summary>
    /// Each entry goes to GameController.LootTheItem on death, so a duplicated entry is looted more
    /// than once.
    /// </summary>
    public ItemType[] bonusItems = new ItemType[] { ItemType.FriedMeat };
	public GameObject bonusGameObject;
	
	
	[Header ("Тип анимации")]
	public bool withoutAnimations = false;
	
	/// <summary>
	/// When true, the legacy Animation component plays named clips; otherwise an Animator's integer
	/// State parameter is set. Awake reads the matching component from animationObject.
	/// </summary>
	public bool isAnimation = false;
	public GameObject animationObject;
	
	public BotState state = BotState.Walk;
	public BotAggressiveness isAggressive = BotAggressiveness.Aggressive;
	/// <summary>
	/// Reset to healthMax in Awake; GetHit clamps it at 0, and 0 triggers Death.
	/// </summary>
	public int healthCurrent = 0;
	
	[Header ("Настройка бота")]
	public int scores = 50;
	public int healthMax = 10;
	public float moveSpeed = 1;
	/// <summary>
	/// Compared with the player's distance to attackingPlace; beyond it, the bot is destroyed at
	/// once.
	/// </summary>
	public float farDistance = 120;
	public float distToFollow = 60;
	public float distToAttack = 2.2f;
	public int damage = 2;
	public float attackTime = 1.5f;
	
	public float waterHeight = 0;
	
	public GameObject attackingPlace;
	public float currentDistance = 0;
	bool _hasSound = false;
	
	[Header ("Звуки Атаки/Урона/Смерти")]
	public AudioClip soundAttack;
	public AudioClip soundGetHit;
	public AudioClip soundDeath;

	public bool _isAlive = true;
	
	/// <summary>
	/// _runSpeed starts at 0 and is only assigned inside the distToFollow branch, so a bot that has
	/// never come that close does not move. _turnSpeed is in degrees per second.
	/// </summary>
	float _runSpeed, _turnSpeed, _attackTimer, _waitTimer = 0;
	float _stateTimer = 0;
	/// <summary>
	/// 0 means inactive. A border trigger seeds 0.01, FixedUpdate then grows it each step, and
	/// leaving the border resets it.
	/// </summary>
	float _borderTimer = 0;
	/// <summary>
	/// Seconds the corpse stays before DelayedDestroy removes it.
	/// </summary>
	float _deadTimer = 6;
	bool _canAttack = true;
	Transform _pltr;
	Quaternion _tq;
	AudioSource _sound;
	Animator _animator;
	Animation _animation;
	Rigidbody _rb;
	Vector3 _v0;
	
	void Awake()
	{
		healthCurrent = healthMax;
		_pltr = GameController.Instance.pltr;
		_tq = transform.rotation;
		
		_sound = GetComponent<AudioSource>();
		// Sound needs all three clips; with any one missing, PlaySound stays silent.
		if (soundAttack != null && soundDeath != null && soundGetHit != null) _hasSound = true;
		
		if (isAnimation) _animation = animationObject.GetComponent<Animation>();
		else _animator = animationObject.GetComponent<Animator>();
		
		_rb = GetComponent<Rigidbody>();
		_v0 = transform.position;
	}
	void OnEnable()
	{
		// Sets state directly instead of through ChangeState, so this reset skips the animation
		// throttle and the turn-rate roll.
		state = BotState.Walk;
		if (!withoutAnimations)
		{
			if (isAnimation) _animation.CrossFade("Swim");
			else _animator.SetInteger("State", (int)state);
		}
	}
	
	void ChangeState(BotState a)
	{
		state = a;
		// Animation changes are throttled to one per 2 seconds, but state and turn rate still
		// change. Example: Run at t=10 sets the next slot to 12, so an Attack at t=11 keeps the
		// swim clip.
		if (!withoutAnimations && _nextAnimationTime < Time.time)
        {
        	_nextAnimationTime = Time.time + 2;
        	if (!isAnimation) _animator.SetInteger("State", (int)state);
        	if (state == BotState.Idle)
        	{
	        	if (isAnimation) _animation.CrossFade("Swim");
	        }
            else if (state == BotState.Walk)
		    {
		        if (isAnimation) _animation.CrossFade("Swim");
		        // Walk and Run pick a fresh random yaw rate of ±45 or ±65 degrees per second,
		        // which FixedUpdate applies each step. Idle and Attack keep the previous rate.
		        _turnSpeed = UnityEngine.Random.Range(-45f, 45f);
		    }
		    else if (state == BotState.Run)
		    {
		        if (isAnimation) _animation.CrossFade("Swim");
	      		_turnSpeed = UnityEngine.Random.Range(-65f, 65f);
	        }
	        else if (state == BotState.Attack)
		    {
		        if (isAnimation) _animation.CrossFade("Attack");
	      	}
        }
        else
        {
	        if (state == BotState.Walk)
		    {
		        _turnSpeed = UnityEngine.Random.Range(-45f, 45f);
		    }
		    else if (state == BotState.Run)
		    {
	      		_turnSpeed = UnityEngine.Random.Range(-65f, 65f);
        	}
        }
	}
	
	float _nextAnimationTime = 0;
	void FixedUpdate()
    {
        // Outside the Play state the bot is frozen entirely, including its death countdown.
        if (GameController.Instance.playerData.gameState == GameState.Play)
        {
            if (_isAlive)
            {
                if (healthCurrent > 0)
                {
                    // Once seeded above 0 by a border trigger, this counts real time spent at the
                    // border.
                    if (_borderTimer > 0) _borderTimer += Time.deltaTime;
                    else _borderTimer = 0;
                    
                    // After about 3 seconds at a border the bot despawns. Destroy takes effect at
                    // the end of the frame, so the rest of this step still runs.
                    if (_borderTimer > 3)
                    {
                        if (SpawnAnimalBot.Bots.Contains(this.gameObject)) SpawnAnimalBot.Bots.Remove(this.gameObject);
                        transform.parent.GetComponent<SpawnAnimalBot>().bots.Remove(this.gameObject);
                        Destroy(this.gameObject);
                    }
                    // Distance is taken from attackingPlace rather than this transform, so
                    // attackingPlace must be assigned.
                    currentDistance = Vector3.Distance(GameController.Instance.pltr.position, attackingPlace.transform.position);
                    if (currentDistance > farDistance)
                    {
                        if (SpawnAnimalBot.Bots.Contains(this.gameObject)) SpawnAnimalBot.Bots.Remove(this.gameObject);
                        transform.parent.GetComponent<SpawnAnimalBot>().bots.Remove(this.gameObject);
                        Destroy(this.gameObject);
                    }
                    
                    if (state == BotState.Run)
                    {
                        // Rotation is yaw only. Run moves at 4.5 × _runSpeed and Walk at 2.5 ×,
                        // e.g. moveSpeed 1 gives 4.5 and 2.5 units per second. Idle and Attack do
                        // not translate.
                        transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0));
                        transform.position += transform.forward * _runSpeed * 4.5f * Time.deltaTime;
                    }
                    else if (state == BotState.Walk)
                    {
                        transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0));
                        transform.position += transform.forward * _runSpeed * 2.5f * Time.deltaTime;
                    }

                    // Clamping to exactly 0 makes the equality test work. While the wait runs,
                    // state rolls and reactions to the player are skipped, but movement continues.
                    if (_waitTimer > 0) _waitTimer -= Time.deltaTime;
                    else _waitTimer = 0;
                    if (_waitTimer == 0)
                    {
                        _stateTimer += Time.deltaTime;
                        // Every 2 seconds it rolls 0–9: 1 gives Idle for fish and Walk otherwise,
                        // 2 gives Run, 3 gives Walk. The other seven values keep the current
                        // state.
                        if (_stateTimer > 2)
                        {
                            _stateTimer = 0;
                            int roll = UnityEngine.Random.Range(0, 10);

                            if (roll == 1)
                            {
                                if (botType == BotTypeT.Fish) ChangeState(BotState.Idle);
                                else ChangeState(BotState.Walk);
                            }
                            else if (roll == 2) ChangeState(BotState.Run);
                            else if (roll == 3) ChangeState(BotState.Walk);
                        }

                        // Beyond distToFollow nothing here runs, and _runSpeed keeps its last
                        // value.
                        if (currentDistance < distToFollow)
                        {
                            if (isAggressive == BotAggressiveness.Aggressive)
                            {
                                _runSpeed = moveSpeed;
                                if (botType == BotTypeT.Fish)
                                {
                                    // Fish more than 5 units away horizontally (|dx| + |dz|) face
                                    // the player and drop their wander turn.
                                    if (Mathf.Abs(transform.position.x - _pltr.position.x) + Mathf.Abs(transform.position.z - _pltr.position.z) > 5)
                                    {
                                        transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                        _turnSpeed = 0;
                                    }
                                    // With a vertical gap over 1 unit, the fish is pushed toward
                                    // the player's height with a force of 5 × moveSpeed × step.
                                    if (Mathf.Abs(transform.position.y - _pltr.position.y) > 1)
                                    {
                                        if (transform.position.y > _pltr.position.y) _rb.AddForce(new Vector3(0, -5 * moveSpeed * Time.deltaTime, 0));
                                        else _rb.AddForce(new Vector3(0, 5 * moveSpeed * Time.deltaTime, 0));
                                    }
                                    else
                                    {
                                        // Once level with the player, a fish re-aims only while
                                        // farther than twice distToAttack (4.4 with defaults), so
                                        // up close it keeps its heading.
                                        if (currentDistance > distToAttack * 2) transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                    }
                                }
                                else
                                {
                                    transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                }

                                // Keeps only the yaw, so aiming at a higher or lower player does
                                // not tilt the body.
                                _tq = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y, 0));

                                // Attack cooldown counts down to exactly 0; _canAttack is true
                                // only at 0.
                                if (_attackTimer > 0) _attackTimer -= Time.deltaTime;
                                else _attackTimer = 0;

                                if (_attackTimer == 0) _canAttack = true;
                                else _canAttack = false;

                                if (_canAttack)
                                {
                                    // In reach and off cooldown, the bot deals one hit of damage
                                    // and then waits attackTime. The defaults deal 2 damage every
                                    // 1.5 seconds.
                                    if (currentDistance < distToAttack)
                                    {
                                        PlaySound(soundAttack);

                                        ChangeState(BotState.Attack);
                                        _canAttack = false;
                                        _attackTimer = attackTime;

                                        GameController.Instance.playerData.ChangeHealth(-damage);
                                    }
                                    else if (state == BotState.Attack || state == BotState.Idle)
                                    {
                                        ChangeState(BotState.Walk);
                                    }
                                }

                                // Closer than half of distToAttack (1.1 with defaults), the bot
                                // stops advancing but can still attack.
                                if (currentDistance < distToAttack * 0.5f) _runSpeed = 0;
                                else _runSpeed = moveSpeed;
                            }
                            else if (currentDistance < distToFollow && isAggressive == BotAggressiveness.Flee)
                            {
                                transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y, 0));

                                // Fleeing aims at the player, then adds 180 degrees of yaw to head
                                // straight away.
                                transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position, Vector3.up);
                                _tq = transform.rotation;
                                transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180, 0));
                                _runSpeed = moveSpeed;
                            }
                            else
                            {
                                // Any other aggressiveness just wanders at normal speed.
                                _runSpeed = moveSpeed;
                            }
                        }
                    }
                }
                else
                {
                    // Runs once, because Death clears _isAlive and later steps go to
                    // DelayedDestroy.
                    Death();
                }
            }
            else
            {
                DelayedDestroy();
            }

        }
    }
	void PlaySound(AudioClip clip)
	{
		if (_hasSound)
		{
			// The clip is swapped only when its name differs; Play restarts it from the beginning.
			if (_sound.clip == null || _sound.clip.name != clip.name) _sound.clip = clip;
			_sound.Play();
		}
	}
	
	void Death()
	{
		// Cleared first, so the next FixedUpdate goes straight to the corpse countdown.
		_isAlive = false;
		GameController.Instance.AddBotCounter();
		GameController.Instance.scores += scores;
		GameController.Instance.PlayerXPAdd(scores);

        foreach (ItemType bi in bonusItems)
        {
            GameController.Instance.LootTheItem(bi);
        }
		if (bonusGameObject != null) Instantiate(bonusGameObject, transform.position, Quaternion.identity);

        // Makes the body non-kinematic with gravity so the corpse falls.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;

        state = BotState.Death;
		
		if (!withoutAnimations)
		{
			if (isAnimation) _animation.CrossFade("Death");
			else _animator.SetInteger("State", (int)state);
		}
		
		PlaySound(soundDeath);
	}
	public void GetHit(int dmg)
	{
		healthCurrent -= dmg;
		// The clamp keeps health at 0 or above, so the FixedUpdate check on > 0 catches death.
		if (healthCurrent < 0) healthCurrent = 0;
		
		PlaySound(soundGetHit);
	}
	void DelayedDestroy()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts 6 seconds of game
		// time.
		_deadTimer -= Time.deltaTime;
		if (_deadTimer < 0)
		{
			if (SpawnAnimalBot.Bots.Contains(this.gameObject)) SpawnAnimalBot.Bots.Remove(this.gameObject);
			
			// Removal from the spawner list is guarded, since a bot may already be gone from it.
			if (transform.parent.GetComponent<SpawnAnimalBot>().bots.Contains(this.gameObject))
				transform.parent.GetComponent<SpawnAnimalBot>().bots.Remove(this.gameObject);
			
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider col)
	{
		// Player triggers and dead bots are ignored.
		if (col.tag != "Player" && healthCurrent > 0)
		{
			if (col.tag == "botBorder" && botType != BotTypeT.Fish)
			{
				// At a border, a non-fish bot pauses decisions for 3 seconds, stops turning and
				// reverses, and the 0.01 seed starts the despawn clock.
				_waitTimer = 3;
				_turnSpeed = 0;
			
				_tq = transform.rotation;
				transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180, 0));
				_borderTimer += 0.01f;
			}
			else if (withoutAnimations && botType != BotTypeT.Fish)
			{
				_waitTimer = 3;
				_turnSpeed = 0;
			
				_tq = transform.rotation;
				// Only bots without animations bounce off other triggers, reversing with an
				// integer jitter from -50 to 49 degrees.
				transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0));
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// Leaving the border resets the timer, which cancels the pending despawn.
		if (col.tag != "Player" && healthCurrent > 0 && col.tag == "botBorder" && botType != BotTypeT.Fish) _borderTimer = 0;
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (withoutAnimations && botType != BotTypeT.Fish)
		{
			// It only reverses when no wait is running, so repeated contacts do not flip it back
			// and forth.
			if (_waitTimer == 0)
			{
				_waitTimer = 3;
				_turnSpeed = 0;
			
				_tq = transform.rotation;
				transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180 + UnityEngine.Random.Range(-50, 50), 0));
			}
		}
	}
	
	public void SetActive(bool on)
    {
        // SetActive(false) sends FixedUpdate into DelayedDestroy without Death's rewards;
        // SetActive(true) resumes normal behaviour.
        _isAlive = on;
    }
}
