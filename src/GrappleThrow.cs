using UnityEngine;

/// <summary>
/// Picks up a ball or weapon in range, holds it at the arm point, and throws or drops it.
/// </summary>
public class GrappleThrow : MonoBehaviour {

	Animator anim;
	public GameObject buttonThrow;
	public Transform grappleArmPoint;
	public Transform throwPoint;
	public float grappleRadius;
	public int grappleMask;
	public bool ballInArm;
	GameObject tformBall;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
	}

	void Update()
	{
		// Clears ballInArm when another fighter has taken or released the held ball.
		if(tformBall != null	&& tformBall.GetComponent<BallStat>().grappler != gameObject) {ballInArm = false;}
	}

	public void StartReset()
	{
		ballInArm = false;
	}

	public void PressButton(bool _press)
	{
		// The same button throws when holding and grapples when not.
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
		// grappleMask is a layer index, so it is shifted into a one-layer bitmask.
		Collider[] chr = Physics.OverlapSphere(grappleArmPoint.position, grappleRadius, 1 << grappleMask);
		if(chr.Length > 0 && chr != null)
		{
			foreach(var ball in chr)
			{
				var tBall = ball.GetComponent<BallStat> ();
				// The first free ball in the sphere is taken.
				if(tBall != null && !tBall.grappled )
				{
					tformBall = tBall.gameObject;
					tBall.grappled = true;
					// Stores this fighter's layer so WeaponStat can skip hitting its own holder.
					tBall.grapplerMask = gameObject.layer;
					Grapple(ball); 
					break;
				}
			}
		}
	}

	public void Grapple(Collider collBall)
	{
		// Kinematic with no gravity so the parented ball follows the arm without simulation.
		collBall.GetComponent<Rigidbody>().useGravity = false;
		collBall.GetComponent<Rigidbody>().isKinematic = true;
		tformBall.transform.SetParent(grappleArmPoint.transform);
		tformBall.transform.position = grappleArmPoint.transform.position;
		tformBall.transform.rotation = grappleArmPoint.transform.rotation;
		ballInArm = true;
		tformBall.GetComponent<BallStat>().grappler = gameObject;
		if(gameObject.name == "Player")
		{
			buttonThrow.SetActive(true);
		}
	}

	public void Throw()
	{
		tformBall.transform.SetParent(null);
		tformBall.GetComponent<Rigidbody>().useGravity = true;
		tformBall.GetComponent<Rigidbody>().isKinematic = false;
		ballInArm = false;
		tformBall.GetComponent<BallStat>().grappler = null;
		tformBall.GetComponent<BallStat>().grappled = false;
		tformBall.transform.position = throwPoint.position;
		tformBall.transform.rotation = throwPoint.rotation;
		// Impulse of 10 along the throw point's forward once the ball is released from the hand.
		tformBall.GetComponent<Rigidbody>().AddForce (tformBall.transform.forward * 10.0f, ForceMode.Impulse);
		if(gameObject.name == "Player")
		{
			buttonThrow.SetActive(false);
		}
	}

	/// <summary>
	/// Called on knockout; safe when nothing was ever grabbed.
	/// </summary>
	public void Drop()
	{
		if(tformBall != null)
		{
			tformBall.transform.SetParent(null);
			tformBall.GetComponent<Rigidbody>().useGravity = true;
			tformBall.GetComponent<Rigidbody>().isKinematic = false;
			ballInArm = false;
			tformBall.GetComponent<BallStat>().grappler = null;
			tformBall.GetComponent<BallStat>().grappled = false;
		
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
