/*
 * Shows the win or lose panel when a round ends. On Replay it hides the lose panel and tells any
 * OnReplaySuccess listeners. Instance holds the last menu woken.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
	public static GameMenu Instance;
	public event System.Action OnReplaySuccess;
	public GameObject winPanel;
	public GameObject losePanel;

	void Awake()
	{
		Instance = this;
	}

	public void OnEnd(bool _win, int _first, int _second, int _third)
	{
		if(_win) {winPanel.SetActive(true);}
		else losePanel.SetActive(true);
	}

	public void Replay()
	{
		losePanel.SetActive(false);
		if(OnReplaySuccess != null) {OnReplaySuccess();}
	}
}
