/*
 * Copies the block button into the Animator's Block flag and into blockCheck, which InputDamage
 * reads.
 */
using UnityEngine;

public class Blocking : MonoBehaviour {
	public bool blockCheck;
	Animator anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		blockCheck = false;
	}
	public void BlockingAnim(bool _press)
	{
		anim.SetBool("Block", _press);
		blockCheck = _press;
	}
}
