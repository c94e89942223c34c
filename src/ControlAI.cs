/*
 * Drives a non-player fighter. A NavMeshAgent plans the path to the current target in enemyChar,
 * and PlayerMove feeds the agent's desired velocity to the Animator. Out of stopping range the
 * fighter walks; within range it stands still and punches on a random cooldown. Knockout and death
 * halt the agent.
 */
using UnityEngine;

public class ControlAI : MonoBehaviour
{
	public bool startGame;
	[HideInInspector] public PlayerMove linkPlayerMove;
	public int curEnemy;
	public GameObject[] enemyChar;
	public NavMeshAgent navAgent;
	public GameObject targetBall;
	public Transform targetGrappler;
	public bool iGrappler;
	BallStat ballStat;
	public float curAttackCD;
	public float attackMaxCD;
	public float timerCur;
	public float timerMax;

	GrappleThrow linkGrappleThrow;
	CharStat linkCharStat;
	Punching linkPunching;

	void Awake ()
	{
		linkGrappleThrow = GetComponent<GrappleThrow>();
		linkCharStat = GetComponent<CharStat>();
		linkPunching = GetComponent<Punching>();
		linkPlayerMove = GetComponent<PlayerMove>();  
		navAgent = GetComponent<NavMeshAgent>();

		// The agent moves the transform but never turns it; Update faces the target with LookAt
		// instead.
		navAgent.updateRotation = false;
        navAgent.updatePosition = true;
    
	}
	// Use this for initialization
	void Start ()
	{
		curEnemy = 0;
		targetBall = GameObject.FindWithTag("Ball");
		navAgent.SetDestination(enemyChar[curEnemy].transform.position);
		// Starting with a full cooldown lets the first punch come as soon as the target is in
		// range.
		curAttackCD = attackMaxCD;
	}
	
	// Update is called once per frame
	void Update ()
	{

		if(startGame)
		{

			if(!GetComponent<CharStat>().deadCheck)
			{
				 navAgent.Resume();
				// No turning while knocked out.
				if(!linkCharStat.uncondCheck)
				{
					transform.LookAt(enemyChar[curEnemy].transform);
				}
			}
			else
			{
				navAgent.Stop();
				transform.LookAt(null);
			}
				
			if(enemyChar[curEnemy] != null)
			{
				navAgent.SetDestination (enemyChar[curEnemy].transform.position);
			}

			if (navAgent.remainingDistance > navAgent.stoppingDistance)
			{
				// While the knockout timer is running, the fighter stands still and the agent is
				// halted.
				if(linkCharStat.unconsciousCurCD > 0)
				{
					linkPlayerMove.Move(Vector3.zero, false);
					navAgent.Stop();
				}
				else
				{
					linkPlayerMove.Move(navAgent.desiredVelocity, false);
					// Each false call also moves Punching's variant index forward, so the next
					// variant depends on how many frames passed.
					linkPunching.AnimPunching(false);
				}
				
			}
			else
			{
				linkPlayerMove.Move(Vector3.zero, false);
				navAgent.Stop();
				if(navAgent.remainingDistance <= navAgent.stoppingDistance)
				{		

					// Cooldown counts up to attackMaxCD, then a living fighter presses one punch and
					// a new limit is drawn; the int overload of Random.Range gives 2, 3 or 4 seconds.
					if(curAttackCD < attackMaxCD)
					{
							linkPunching.AnimPunching(false);
						curAttackCD += Time.deltaTime;
					}
					else if(!linkCharStat.deadCheck)
					{
						linkPunching.AnimPunching(true);
						attackMaxCD = Random.Range(2, 5);
						curAttackCD = 0;
					}
				}
			}
		}
		else
		{
			navAgent.Stop();
			linkPlayerMove.Move(Vector3.zero, false);
		}
	}
}
