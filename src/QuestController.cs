/*
 * Counts quest kills, adding one for each AddKill call.
 */
using UnityEngine;

public class QuestController : MonoBehaviour
{
	public int questKills;

	public void AddKill()
	{
		questKills++;
	}
}
