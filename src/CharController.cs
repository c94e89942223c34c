/*
 * Reads cross-platform input each frame once startGame is set and passes it to the movement,
 * grapple, punch and block components on the same object. A press of Fire1 or Fire3 sends true and
 * its release sends false, so the punch and block flags last as long as the button is held.
 */
using UnityEngine;

using UnityStandardAssets.CrossPlatformInput;

public class CharController : MonoBehaviour
{
	public bool startGame;

	private Vector3 m_Move;
	private bool jumpCheck;


	GrappleThrow grappleThrowLink;
	PlayerMove playerMoveLink;
	Punching punchingLink;
	Blocking blockingLink;

	void Awake()
	{
		grappleThrowLink = GetComponent<GrappleThrow>();
		playerMoveLink = GetComponent<PlayerMove>();
		punchingLink = GetComponent<Punching>();
		blockingLink = GetComponent<Blocking>();
	}
	// Use this for initialization
	void Start ()
	{
		startGame = false;
	}

	void Update ()
	{
		if(startGame)
		{
			float h = CrossPlatformInputManager.GetAxis("Horizontal");
			float v = CrossPlatformInputManager.GetAxis("Vertical");

			// The axes are combined in world space; PlayerMove turns them into the object's local
			// turn and forward amounts.
			m_Move = v * Vector3.forward + h * Vector3.right;
			jumpCheck = CrossPlatformInputManager.GetButtonDown("Jump");

			playerMoveLink.Move(m_Move, jumpCheck);
			grappleThrowLink.PressButton(CrossPlatformInputManager.GetButtonDown("Fire2"));
			if(CrossPlatformInputManager.GetButtonDown("Fire1"))
			{
				punchingLink.AnimPunching(true);
			}
			if(CrossPlatformInputManager.GetButtonUp("Fire1"))
			{
				punchingLink.AnimPunching(false);
			}

			if(CrossPlatformInputManager.GetButtonDown("Fire3"))
			{
				blockingLink.BlockingAnim(true);
			}
			if(CrossPlatformInputManager.GetButtonUp("Fire3"))
			{
				blockingLink.BlockingAnim(false);
			}
		}
		else
		{
			// Before the start the move is zeroed each frame, so the Animator's Forward and Turn
			// values ease to rest; jumpCheck keeps its last value.
			playerMoveLink.Move(Vector3.zero, jumpCheck);
		}
	}
}
