/*
 * On QDead, adds one kill to the scene's first QuestController, found when this script wakes.
 */
using UnityEngine;

public class QuestEnemyStat : MonoBehaviour
{
	QuestController linkQuestController;

	void Awake()
	{
		linkQuestController = FindObjectOfType<QuestController>();
	}

	public void QDead()
	{
		linkQuestController.AddKill();
	}
}
