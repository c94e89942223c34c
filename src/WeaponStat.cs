/*
 * Lets a held ball weapon deal damage on contact. Each physics step it copies the holder's layer
 * and grab state from the BallStat on the same object. While the weapon is grabbed, BallStat makes
 * the collider a trigger. Any entered collider on another layer that has a damage receiver then
 * takes damage.
 */
using UnityEngine;

public class WeaponStat : MonoBehaviour {

	public bool questWeapon;
	public bool damageTrue;
	public float damage;
	public int grapplerMask;

	BallStat linkBallStat;

	void Awake()
	{
		linkBallStat = GetComponent<BallStat>();
	}

	void FixedUpdate()
	{
		if(grapplerMask != linkBallStat.grapplerMask) {grapplerMask = linkBallStat.grapplerMask;}
		damageTrue = linkBallStat.grappled;
	}

	void OnTriggerEnter (Collider collider)
	{
		
		
		if(damageTrue && collider.gameObject.layer != grapplerMask)
		{
			// Quest weapons hit QuestInputDamage and others hit InputDamage; a collider with
			// neither is ignored.
			if(questWeapon)
			{
				QuestInputDamage questHit = collider.GetComponent <QuestInputDamage>();
				if(questHit != null) { questHit.DamageTranslate(damage); }
			}
			else
			{
				InputDamage charHit = collider.GetComponent <InputDamage>();
				if(charHit != null) { charHit.DamageTranslate(damage); }
			}
		}
	}
}
