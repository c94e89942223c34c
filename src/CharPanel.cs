/*
 * Adds the gained XP to the saved XP total and shows the new total as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharPanel : MonoBehaviour
{
	public Text textXP;

	public void TakeXP(float _xp)
	{
		PlayerPrefs.SetFloat("XP", PlayerPrefs.GetFloat("XP") + _xp);
		textXP.text = "" + PlayerPrefs.GetFloat("XP");
	}
}
