/*
 * Sets each bar's fill to current over maximum. For example, 10 of 20 stamina fills the bar half.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharUI : MonoBehaviour
{
	public Image staminaBar;
	public Image hpBar;

	public void UpdateHP(float _stamina, float _staminaMax, float _hp, float _hpMax)
	{
		staminaBar.fillAmount = _stamina / _staminaMax;
		hpBar.fillAmount = _hp / _hpMax;
	}
}
