/*
 * Holds a ball's grab state and can put the ball back at its start. While grappled is set, Update
 * makes the collider a trigger each frame. StartPosition detaches the ball and clears the grab. If
 * Start found an object named BallStartPosition, it also moves the ball there with zero velocity.
 */
using UnityEngine;

public class BallStat : MonoBehaviour {

	public Transform startPosition; 
	public bool grappled;
	public int grapplerMask;
	public GameObject grappler;

	GameController linkGameController;

	void Awake()
	{
		linkGameController = FindObjectOfType<GameController>();
	}

	void Start ()
	{
		if(GameObject.Find("BallStartPosition") != null) { startPosition = GameObject.Find("BallStartPosition").transform;}

	}

	void Update ()
	{
		if(grappled) {GetComponent<Collider>().isTrigger = true; }
		else GetComponent<Collider>().isTrigger = false;
	}

	public void StartPosition()
	{
		transform.SetParent(null);
		grappled = false;
		grappler = null;
		if(startPosition != null)
		{
			gameObject.transform.position = startPosition.position;
			gameObject.transform.rotation = startPosition.rotation;
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		else { Debug.Log("Start position for " +gameObject.name + "not found!"); }
	}
}
