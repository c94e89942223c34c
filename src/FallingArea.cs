/*
 * Kills any collider entering this trigger whose object is on layer 8, 9, 11 or 12, by calling
 * Dead on its CharStat. Those objects must carry a CharStat. Dead ignores repeat calls on the same
 * fighter.
 */
using UnityEngine;

public class FallingArea : MonoBehaviour {

	GameController linkGameController;

	public LayerMask charMask;
	// Use this for initialization
	void Awake ()
	{
		linkGameController = FindObjectOfType<GameController>();
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.layer == 8)
		{
			collider.GetComponent<CharStat>().Dead();
		}
		if(collider.gameObject.layer == 9)
		{
			collider.GetComponent<CharStat>().Dead();
		}
		if(collider.gameObject.layer == 11)
		{
			collider.GetComponent<CharStat>().Dead();
		}
		if(collider.gameObject.layer == 12)
		{
			collider.GetComponent<CharStat>().Dead();
		}
	}
}
