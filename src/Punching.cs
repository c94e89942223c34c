/*
 * Handles punches. AnimPunching sets the Animator's Punch flag and variant index. GiveDamage
 * applies damageCurrent to each InputDamage in a sphere at damagePoint, then plays the hit sound
 * and effect.
 */
using UnityEngine;

public class Punching : MonoBehaviour {

	public GameObject prefDamageEffect;
	public bool playerChar;
	public AudioClip damageSound;
	public Transform damagePoint;
	public float damageRadius;
	public LayerMask damageMask;
	public float damageCurrent;

	Animator anim;
	int animNum;
	[SerializeField] int animNumMax;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		animNum = 0;
		if(playerChar) PowerUp (1);
	}
	public void PowerUp(float _powerUp)
	{
		// Example: power 1 gives 6 damage and power 3 gives 10; zero or below gives the base 4.
		if(_powerUp > 0){ damageCurrent = 4.0f + _powerUp * 2.0f; }
		else
		{
			damageCurrent = 4.0f;
		}
	}
	public void AnimPunching(bool _press)
	{
		anim.SetBool ("Punch", _press);
		anim.SetInteger ("PunchNum", animNum);

		// Each release moves the variant index forward, wrapping past animNumMax to 0; with a
		// maximum of 2 the order is 0, 1, 2, 0.
		if(!_press)
		{
			animNum++;
			if(animNum > animNumMax) { animNum = 0;}
		}
	}

	public void GiveDamage()
	{
		// damageMask is a LayerMask, so its bit value is used directly, unlike GrappleThrow's
		// layer number.
		Collider[] damageHitColliders = Physics.OverlapSphere(damagePoint.position, damageRadius, damageMask.value);
		if(damageHitColliders.Length > 0)
		{
			try
			{
				// A fighter with several InputDamage colliders inside the sphere takes damage once
				// for each of them.
				foreach(var hitCol in damageHitColliders)
				{
					InputDamage charHit = hitCol.GetComponent <InputDamage> ();
				
					if(charHit != null)
					{
						charHit.DamageTranslate(damageCurrent);
					}
					
				}

				// The sound and effect play whenever anything in the mask is in range, even with
				// no InputDamage among the hits.
				if(damageSound != null)
				{
					SoundPlayer.Instance.PlayAtPoint(damageSound, 1, transform.position);
				}

				if(prefDamageEffect != null)
				{
					GameObject dEffect = Instantiate(prefDamageEffect, damagePoint.position, damagePoint.rotation) as GameObject;
					Destroy(dEffect, 1.0f);
				}	
			}
			catch
			{ }
			

			
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;

		if(damagePoint != null)
		{
			Gizmos.DrawWireSphere(damagePoint.position, damageRadius);
		}
	}
}
