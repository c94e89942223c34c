/*
 * Lets a fighter grab, carry, throw and drop a ball, sharing grappled, grappler and grapplerMask
 * with the ball's BallStat. PressButton sets the Grapple or Throw Animator flag, depending on
 * ballInArm. Grappling takes the first free ball near the arm point and parents it there. Throw
 * and Drop release the ball and restore its physics.
 */
using UnityEngine;

public class GrappleThrow : MonoBehaviour {

	Animator anim;
	public GameObject buttonThrow;
	public Transform grappleArmPoint;
	public Transform throwPoint;
	public float grappleRadius;
	public int grappleMask;
	public bool ballInArm;
	GameObject grappledBall;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
	}

	void Update()
	{
		// Once the ball's grappler is no longer this object, for example after
		// BallStat.StartPosition clears it, ballInArm is cleared and the button means grab again.
		if(grappledBall != null	&& grappledBall.GetComponent<BallStat>().grappler != gameObject) {ballInArm = false;}
	}

	public void StartReset()
	{
		ballInArm = false;
	}

	public void PressButton(bool _press)
	{
		// CharController passes GetButtonDown, so the flag is true only on the frame of the press.
		if(ballInArm) {anim.SetBool ("Throw", _press);}
		else
		GrapAnim(_press);
	}

	public void GrapAnim(bool press)
	{
		anim.SetBool ("Grapple", press);
	}

	public void Grappling()
	{
		// grappleMask holds a layer number, shifted here into a one-bit mask.
		Collider[] ballColliders = Physics.OverlapSphere(grappleArmPoint.position, grappleRadius, 1 << grappleMask);
		if(ballColliders.Length > 0 && ballColliders != null)
		{
			foreach(var ball in ballColliders)
			{
				var tBall = ball.GetComponent<BallStat> ();
				// The first free ball in the sphere is taken.
				if(tBall != null && !tBall.grappled )
				{
					grappledBall = tBall.gameObject;
					tBall.grappled = true;
					// The ball records the holder's layer so that WeaponStat skips hits on that
					// layer.
					tBall.grapplerMask = gameObject.layer;
					Grapple(ball); 
					break;
				}
			}
		}
	}

	public void Grapple(Collider collBall)
	{
		// Kinematic with gravity off, the ball moves only with its parent arm point.
		collBall.GetComponent<Rigidbody>().useGravity = false;
		collBall.GetComponent<Rigidbody>().isKinematic = true;
		grappledBall.transform.SetParent(grappleArmPoint.transform);
		grappledBall.transform.position = grappleArmPoint.transform.position;
		grappledBall.transform.rotation = grappleArmPoint.transform.rotation;
		ballInArm = true;
		grappledBall.GetComponent<BallStat>().grappler = gameObject;
		// Only the object named Player has a throw button to show.
		if(gameObject.name == "Player")
		{
			buttonThrow.SetActive(true);
		}
	}

	public void Throw()
	{
		// Requires grappledBall to have been set by Grappling.
		grappledBall.transform.SetParent(null);
		grappledBall.GetComponent<Rigidbody>().useGravity = true;
		grappledBall.GetComponent<Rigidbody>().isKinematic = false;
		ballInArm = false;
		grappledBall.GetComponent<BallStat>().grappler = null;
		grappledBall.GetComponent<BallStat>().grappled = false;
		grappledBall.transform.position = throwPoint.position;
		grappledBall.transform.rotation = throwPoint.rotation;
		// An impulse of 10 along the throw point's forward, since the rotation was just copied
		// from it.
		grappledBall.GetComponent<Rigidbody>().AddForce (grappledBall.transform.forward * 10.0f, ForceMode.Impulse);
		if(gameObject.name == "Player")
		{
			buttonThrow.SetActive(false);
		}
	}

	public void Drop()
	{
		// CharStat calls this on every frame of a knockout, so it must also work when nothing is
		// held.
		if(grappledBall != null)
		{
			grappledBall.transform.SetParent(null);
			grappledBall.GetComponent<Rigidbody>().useGravity = true;
			grappledBall.GetComponent<Rigidbody>().isKinematic = false;
			ballInArm = false;
			grappledBall.GetComponent<BallStat>().grappler = null;
			grappledBall.GetComponent<BallStat>().grappled = false;
		
		}
		if(gameObject.name == "Player")
		{
			buttonThrow.SetActive(false);
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;

		if(grappleArmPoint != null)
		{
			Gizmos.DrawWireSphere(grappleArmPoint.position, grappleRadius);
		}
	}
}
