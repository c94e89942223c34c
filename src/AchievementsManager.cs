/*
 * Adds steps to the saved integer stored under the id, starting from zero when nothing is saved
 * yet.
 */
using UnityEngine;

public static class AchievementsManager
{
	public static void AddProgress(string _id, int _steps)
	{
		PlayerPrefs.SetInt(_id, PlayerPrefs.GetInt(_id) + _steps);
	}
}
