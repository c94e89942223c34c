/*
 * Runs the round flow: a countdown shown in textCountdown, a Go phase that enables player and AI
 * control, and the result reported to GameMenu. Update runs GameStarter while countdown is
 * positive. After that it calls GoGame each frame while the countdown text stays visible.
 * CharStat.Dead calls EndRound. A replay from GameMenu calls RestoreGame, which revives the player
 * and restarts the countdown through NewRound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

	[SerializeField] QuestController qController;
	public int fragCounter;
	public int fragToWin;
	public bool startGame;
	public AudioClip startGameSound;
	public Text textCountdown;
	public Text textCurrentRound;
	public float countdown;
	public float countdownMax;
	CharController linkCharControl;
	ControlAI[] linkControlAI;
	CharStat[] linkCharStat;
	
	float miniTimer;
	void Awake()
	{
		linkCharControl = FindObjectOfType<CharController>();
		linkControlAI = FindObjectsOfType<ControlAI>();
		linkCharStat = FindObjectsOfType<CharStat>();
	}
	// Use this for initialization
	void Start()
	{
		// Unsubscribed in OnDestroy, so a destroyed controller is not called on replay.
		GameMenu.Instance.OnReplaySuccess += RestoreGame;
	}

	void Update()
	{
		if(countdown > 0)
		{
			GameStarter();
		}
		else if (textCountdown.gameObject.activeSelf)
		{
			GoGame();
		}
	}

	void NewRound ()
	{
		foreach(var chr in linkCharStat)
		{
			chr.GetComponent<GrappleThrow>().StartReset();
		}
		// A positive countdown makes Update run GameStarter again, which shows the text again.
		// Resetting miniTimer lets GoGame play the start sound once more.
		countdown = countdownMax;
		miniTimer = 0;
	}

	public void EndRound(bool _player)
	{
		foreach(var chr in linkControlAI)
		{
			chr.startGame = false;
			chr.navAgent.Stop();
		}
		// True means fighter 0 died and the round is lost; false is a win. Only AI control is
		// stopped here.
		if(_player)
		{
			GameMenu.Instance.OnEnd(false, 0, 0, -1);
		}
		else
		{
			GameMenu.Instance.OnEnd(true, 0, 0, -1);
			GetComponent<BestTimeCounter>().EndGame();
			Debug.Log("You win!");
			AchievementsManager.AddProgress("Junior", 1);
			AchievementsManager.AddProgress("Professional", 1);
			AchievementsManager.AddProgress("Star", 1);
			AchievementsManager.AddProgress("Champion", 1);
		}
	} 
	
	/// <summary>
	/// Starts all fighters while the Go text shows, about 1.5 s, and plays the start sound once,
	/// when it first shows.
	/// </summary>
	void GoGame()
	{ 
		linkCharControl.startGame = true;
		startGame = true;
		if(startGameSound != null && miniTimer == 0){SoundPlayer.Instance.Play(startGameSound);}
		foreach(var chr in linkControlAI)
		{
			chr.startGame = true;
		}
		textCountdown.text = XLocalization.Get("Go") + "!";
		if(miniTimer < 1.5f)
		{
			miniTimer += Time.deltaTime;			
		}
		else
		{
			textCountdown.gameObject.SetActive(false);
		}
	}

	void GameStarter()
	{
		textCountdown.gameObject.SetActive(true);
		if(countdown > 0)
		{
			countdown -= Time.deltaTime;
			// The cast truncates, so 2.7 seconds left shows 2 and the last second shows 0.
			textCountdown.text = "" + (int)countdown;
		}
	}	

	public void RestoreGame()
	{
		// Restores health and life only, not stamina; needs an object named Player.
		GameObject player = GameObject.Find("Player");
		player.GetComponent<CharStat>().curHP = player.GetComponent<CharStat>().maxHP;
		player.GetComponent<CharStat>().deadCheck = false;
		NewRound();
	}
	
	void OnDestroy()
	{
		
		GameMenu.Instance.OnReplaySuccess -= RestoreGame;
	}
}
