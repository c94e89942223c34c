/*
 * Splits incoming damage by block state. With a block, 8 damage costs 4 stamina and 8 health;
 * without one it costs 8 stamina and 4 health.
 */
using UnityEngine;

public class InputDamage : MonoBehaviour {

	CharStat charStatLink;
	Blocking blockingLink;

	void Awake()
	{
		charStatLink = GetComponentInParent<CharStat>();
		blockingLink = GetComponent<Blocking>();
	}

	public void DamageTranslate(float damage)
	{
		if(blockingLink.blockCheck)
		{
			charStatLink.TakeDamage(damage/2, damage);
		}
		else
		charStatLink.TakeDamage(damage, damage/2);
	}
}
