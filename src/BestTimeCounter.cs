/*
 * Times the round while GameController reports it started. On EndGame it saves that time as
 * BestTime if none is saved yet or if this one is shorter.
 */
using UnityEngine;

public class BestTimeCounter : MonoBehaviour
{
	public float roundTime;
	GameController linkGameController;

	void Awake()
	{
		linkGameController = GetComponent<GameController>();
	}

	void Update()
	{
		if(linkGameController.startGame) {roundTime += Time.deltaTime;}
	}

	public void EndGame()
	{
		if(!PlayerPrefs.HasKey("BestTime") || roundTime < PlayerPrefs.GetFloat("BestTime"))
		{
			PlayerPrefs.SetFloat("BestTime", roundTime);
		}
	}
}
