/*
 * Tracks a fighter's stamina, health and knockout and switches its body between animated and
 * ragdoll physics. TakeDamage lowers stamina and health. While stamina is at or below zero, Update
 * calls StaminaNull every frame; that enables the ragdoll, drops any held ball and runs the
 * unconscious timer. When the timer fills, stamina is refilled, and the next Update restores
 * animation through StaminaFull. Dead reports to GameController to score or end the round, and
 * non-player fighters also award XP.
 */
using UnityEngine;


public class CharStat : MonoBehaviour {

	public bool playerChar;
	public float takedXP;
	public int fighterNumber;
	public Transform startPosition;
	public Animator anim;
	
	public Collider mainCollider;
	public Collider[] ragdollColliders;
	public Rigidbody mainRB;
	public Rigidbody[] ragdollRB;

	public float staminaCurrent;
	public float staminaMax;
	public float curHP;
	public float maxHP;
	public float speed;
	public Transform bodyPart;
	public float unconsciousCurCD;
	public float unconsciousMaxCD;
	public bool uncondCheck;
	public bool deadCheck;

	GameController linkGameController;
	CharUI linkCharUI;
	GrappleThrow linkGrappleThrow;
	CharPanel charPanel;

	void Awake()
	{
		mainCollider = GetComponent<Collider>();
		// GetComponentsInChildren also returns components on this object itself, so the main
		// collider and body are in these arrays. StaminaFull and StaminaNull set the main ones
		// after their loops, so that setting wins.
		ragdollColliders = GetComponentsInChildren<Collider>(true);
		mainRB = GetComponent<Rigidbody>();
		ragdollRB = GetComponentsInChildren<Rigidbody>(true);
		anim = GetComponent<Animator>();
		linkCharUI = GetComponentInChildren<CharUI>();
		linkGrappleThrow = GetComponent<GrappleThrow>();
		linkGameController = FindObjectOfType<GameController>();
		charPanel = FindObjectOfType<CharPanel>();
	}

	void Start ()
	{
		curHP = maxHP;
		if(playerChar)
		{
			// The player's stamina capacity equals its health; other fighters keep the inspector
			// value.
			staminaMax = maxHP;
		}
		staminaCurrent = staminaMax;
		StaminaFull ();
	}

	void Update ()
	{
		// Between these two states nothing is switched: a partial stamina value calls neither
		// method.
		if(staminaCurrent <= 0 && !deadCheck) {StaminaNull ();}
		else if(staminaCurrent == staminaMax) {StaminaFull ();}
	}

	public void HealthUp(float newMaxHP)
	{
		// Example: newMaxHP 3 gives maxHP 40, and stamina capacity, current stamina and health all
		// take that value.
		maxHP = 10.0f * newMaxHP + 10.0f;
		staminaMax = maxHP;
		curHP = maxHP;
		staminaCurrent = staminaMax;
		linkCharUI.UpdateHP(staminaCurrent, staminaMax, curHP, maxHP);
	}

	public void SpeedUp(float _speedUp)
	{
		// Values above 1 add half of themselves (speed 2 with 4 gives 4); a value of 1 or less
		// replaces speed outright.
		if(_speedUp > 1) {speed = speed + _speedUp/2;}
		else speed = _speedUp;
	}

	public void TakeDamage(float damageStamina, float damageHP)
	{
		// Neither value is clamped, so both can go negative, and the UI receives the raw numbers.
		staminaCurrent -= damageStamina;
		curHP -= damageHP;
		linkCharUI.UpdateHP(staminaCurrent, staminaMax, curHP, maxHP);
		if(staminaCurrent <= 0) {StaminaNull ();}
		else { anim.SetBool ("TakeDamage", true); }

		if(curHP <= 0 && !deadCheck){Dead ();}
	}

	public void Dead()
	{
		// Fighter number 0 is the one whose death ends the round as a loss; every other death
		// counts a frag, and enough frags end it as a win. A fighter dies once.
		if(deadCheck) {return;}
		if(fighterNumber != 0)
		{
			// This branch reads ControlAI from the same object, so fighters other than number 0
			// need that component.
			GetComponent<ControlAI>().navAgent.Stop();
			GetComponent<ControlAI>().linkPlayerMove.Move(Vector3.zero, false);
			linkGameController.fragCounter++;
			
			if(linkGameController.fragCounter >= linkGameController.fragToWin)
			{
				linkGameController.EndRound(false);				
			}
			deadCheck = true;
		}
		
		if(fighterNumber == 0 && !deadCheck)
		{
			linkGameController.EndRound(true);
			deadCheck = true;
		}

		// XP and quest notification run for every non-player death, whatever its fighter number.
		if(!playerChar)
		{
			charPanel.TakeXP(takedXP);

			if(GetComponent<QuestEnemyStat>() != null)
			{
				GetComponent<QuestEnemyStat>().QDead();
			}
		}

	}

	public void StartPosition()
	{
		if(startPosition != null)
		{
			gameObject.transform.position = startPosition.position;
			gameObject.transform.rotation = startPosition.rotation;
		}
		else { Debug.Log("Start position for " +gameObject.name + "not found!"); }
	}

	public void StopTakeDamageAnim ()
	{
		anim.SetBool ("TakeDamage", false);
	}

	void StaminaFull()
	{
		if(!anim.enabled) {anim.enabled = true;}

		foreach(var ragdollCol in ragdollColliders)
		{
			if(ragdollCol.enabled) {ragdollCol.enabled = false;}
		}
		if(!mainCollider.enabled) {mainCollider.enabled = true;}

		foreach(var ragdoll in ragdollRB)
		{
			if(!ragdoll.isKinematic) {ragdoll.isKinematic = true;}
		}
		if(mainRB.isKinematic) {mainRB.isKinematic = false;}
	}

	void StaminaNull()
	{
		// Runs every frame while knocked out; the guards make the toggles change state only on the
		// first call.
		anim.SetBool ("TakeDamage", false);

		foreach(var ragdollCol in ragdollColliders)
		{
			if(!ragdollCol.enabled) {ragdollCol.enabled = true;}
		}
		if(mainCollider.enabled) {mainCollider.enabled = false;}

		foreach(var ragdoll in ragdollRB)
		{
			if(ragdoll.isKinematic) {ragdoll.isKinematic = false;}
		}
		if(!mainRB.isKinematic) {mainRB.isKinematic = true;}

		if(anim.enabled) {anim.enabled = false;}

		// Releases any held ball, and on the object named Player hides the throw button, on every
		// frame of the knockout.
		linkGrappleThrow.Drop();

		if(unconsciousCurCD < unconsciousMaxCD)
		{
			if(!deadCheck)
			{
				if(playerChar)
				{
					// Player recovery is faster with speed: speed 5 runs the timer half again as fast.
					unconsciousCurCD += Time.deltaTime + speed * 0.1f * Time.deltaTime;
				}
				else
				unconsciousCurCD += Time.deltaTime;
				// While down, the stamina bar shows recovery progress in place of stamina.
				linkCharUI.UpdateHP(unconsciousCurCD, unconsciousMaxCD, curHP, maxHP);
			}
			
			// Keeps the root object at the ragdoll part each frame, so its position follows the
			// limp body while the Animator is off.
			transform.position = bodyPart.position;
			bodyPart.position = transform.position;
			uncondCheck = true;
		}
		else
		{
			// Full stamina makes the next Update call StaminaFull, which turns animation and the
			// main body back on.
			uncondCheck = false;
			staminaCurrent = staminaMax;
			unconsciousCurCD = 0;
		}
	}
}
