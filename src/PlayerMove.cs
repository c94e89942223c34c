/*
 * Turns a world-space move vector into Animator parameters. Move limits the vector's length to 1
 * and converts it into the object's local frame. It then sends forward and turn amounts, plus the
 * jump flag, to the Animator.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;

public class PlayerMove : MonoBehaviour
{
	
	Animator anim;
	float turnAmount;
	float forwardAmount;

	[SerializeField] float gravity = -9.8f;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
	}
	
	public void Move(Vector3 move, bool jump)
	{
		if(move.magnitude > 1f) move.Normalize();
		move = transform.InverseTransformDirection(move);
		// Example: a move straight to the local right gives Atan2(1, 0), π/2 radians of turn, and
		// 0 forward.
		turnAmount = Mathf.Atan2(move.x, move.z);
		forwardAmount = move.z;

		AnimatorUpdate(move, jump);
	}

	void AnimatorUpdate(Vector3 move, bool jumping)
	{
		// A damp time of 0.1 s smooths both parameters across frames.
		anim.SetFloat("Forward", forwardAmount, 0.1f, Time.deltaTime);
		anim.SetFloat("Turn", turnAmount, 0.1f, Time.deltaTime);
		anim.SetBool("Jump", jumping);
	}
}
