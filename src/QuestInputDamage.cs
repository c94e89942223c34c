/*
 * Passes damage on to the nearest CharStat on this object or a parent, giving half of it as the
 * second amount.
 */
using UnityEngine;

public class QuestInputDamage : MonoBehaviour
{
	CharStat linkCharStat;

	void Awake()
	{
		linkCharStat = GetComponentInParent<CharStat>();
	}

	public void DamageTranslate(float _damage)
	{
		linkCharStat.TakeDamage(_damage, _damage / 2);
	}
}
