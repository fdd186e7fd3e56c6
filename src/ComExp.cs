/*
 * Drives an experience display with a level label for each side, two fill bars, value texts and
 * two pairs of full/not-full indicator images. Every public entry point ends in the six-argument
 * Refresh, which compares the two levels to decide whether the "previous" bar is shown and whose
 * numbers go into the value texts. The single-state overloads and the data setters pass the same
 * values for both sides, while the upgrade setters pass the state before and after a change. Each
 * serialized reference is optional and is skipped when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComExp : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtPrevLv;

	[SerializeField]
	private Text m_TxtNextLv;

	[SerializeField]
	private Text m_TxtExp;

	[SerializeField]
	private Text m_TxtMaxExp;

	[SerializeField]
	private Image m_ImgPrevExp;

	[SerializeField]
	private Image m_ImgNextExp;

	[SerializeField]
	private Image m_ImgPrevExpLight;

	[SerializeField]
	private Image m_ImgPrevExpRight;

	[SerializeField]
	private Image m_ImgNextExpLight;

	[SerializeField]
	private Image m_ImgNextExpRight;

	/// <summary>
	/// Passes zero for all experience values, so both bars read empty and, since 0 equals 0, each
	/// full indicator is switched on and each not-full one off.
	/// </summary>
	public void RefreshLv(int preLv, int nextLv)
	{
		Refresh(preLv, 0, 0, nextLv, 0, 0);
	}

	/// <summary>
	/// Both levels are 0, so the equal-level branch runs: the prev bar shows preValue/maxValue
	/// while the texts show nextValue and maxValue.
	/// </summary>
	public void RefreshValue(int preValue, int nextValue, int maxValue)
	{
		Refresh(0, preValue, maxValue, 0, nextValue, maxValue);
	}

	public void Refresh(int prevLv, int prevExp, int prevMaxExp)
	{
		Refresh(prevLv, prevExp, prevMaxExp, prevLv, prevExp, prevMaxExp);
	}

	public void Refresh(int prevLv, int prevExp, int prevMaxExp, int nextLv, int nextExp, int nextMaxExp)
	{
		if (m_TxtPrevLv != null)
		{
			m_TxtPrevLv.text = string.Empty + prevLv;
		}
		if (m_TxtNextLv != null)
		{
			m_TxtNextLv.text = string.Empty + nextLv;
		}

		// Three cases: the level went down, so the prev side's numbers are shown; the same level,
		// so the prev bar plus the next numbers; the level went up, so the prev bar is hidden.
		// Example: Lv 3 at 40/100 going to Lv 4 at 10/120 hides the prev bar and shows "10" and
		// "120".
		if (prevLv > nextLv)
		{
			if (m_ImgPrevExp != null)
			{
				if (!m_ImgPrevExp.gameObject.activeSelf)
				{
					m_ImgPrevExp.gameObject.SetActive(true);
				}
				// Only prevExp guards this division; for example, 30 of 120 gives a fill of 0.25.
				m_ImgPrevExp.fillAmount = (float)(prevExp <= 0 ? (float)0 : (float)prevExp / (float)prevMaxExp);
			}
			if (m_TxtExp != null)
			{
				m_TxtExp.text = string.Empty + prevExp;
			}
			if (m_TxtMaxExp != null)
			{
				m_TxtMaxExp.text = string.Empty + prevMaxExp;
			}
			
		}
		else if (prevLv == nextLv)
		{
			if (m_ImgPrevExp != null)
			{
				if (!m_ImgPrevExp.gameObject.activeSelf)
				{
					m_ImgPrevExp.gameObject.SetActive(true);
				}
				m_ImgPrevExp.fillAmount = (float)(prevExp <= 0 ? (float)0 : (float)prevExp / (float)prevMaxExp);
			}
			if (m_TxtExp != null)
			{
				m_TxtExp.text = string.Empty + nextExp;
			}
			if (m_TxtMaxExp != null)
			{
				m_TxtMaxExp.text = string.Empty + nextMaxExp;
			}
			
		}
		else
		{
			if (m_ImgPrevExp != null)
			{
				if (m_ImgPrevExp.gameObject.activeSelf)
				{
					m_ImgPrevExp.gameObject.SetActive(false);
				}
				
			}
			if (m_TxtExp != null)
			{
				m_TxtExp.text = string.Empty + nextExp;
			}
			if (m_TxtMaxExp != null)
			{
				m_TxtMaxExp.text = string.Empty + nextMaxExp;
			}
		}
		
		if (m_ImgNextExp != null)
		{
			// A max of zero or less gives an empty bar instead of dividing by it.
			m_ImgNextExp.fillAmount = (float)(nextMaxExp <= 0 ? (float)0 : (float)nextExp / (float)nextMaxExp);
		}
		// Each Light/Right pair gets opposite states, depending on whether exp equals max exactly.
		if (m_ImgPrevExpLight != null)
		{
			m_ImgPrevExpLight.gameObject.SetActive(prevExp != prevMaxExp);
		}
		if (m_ImgPrevExpRight != null)
		{
			m_ImgPrevExpRight.gameObject.SetActive(prevExp == prevMaxExp);
		}
		if (m_ImgNextExpLight != null)
		{
			m_ImgNextExpLight.gameObject.SetActive(nextExp != nextMaxExp);
		}
		if (m_ImgNextExpRight != null)
		{
			m_ImgNextExpRight.gameObject.SetActive(nextExp == nextMaxExp);
		}
	}

	public void SetEquipment(EquipmentData equipmentData)
	{
		var lv = equipmentData.lv;
		var exp = equipmentData.exp;
		var maxExp = equipmentData.maxExp;
		Refresh(lv, exp, maxExp);
	}

	public void SetEquipmentUpgrade(EquipmentData prevData, EquipmentData upgradeData)
	{
		var lv = upgradeData.lv;
		var exp = upgradeData.exp;
		var maxExp = upgradeData.maxExp;
		var prevLv = prevData.lv;
		var prevExp = prevData.exp;
		var prevMaxExp = prevData.maxExp;
		Refresh(prevLv, prevExp, prevMaxExp, lv, exp, maxExp);
	}

	public void SetCharacter(CharacterData charData)
	{
		var lv = charData.lv;
		var exp = charData.exp;
		var maxExp = charData.maxExp;
		Refresh(lv, exp, maxExp);
	}

	public void SetCharacterUpgrade(CharacterData prevData, CharacterData upgradeData)
	{
		var prevLv = prevData.lv;
		var prevExp = prevData.exp;
		var prevMaxExp = prevData.maxExp;
		var lv = upgradeData.lv;
		var exp = upgradeData.exp;
		var maxExp = upgradeData.maxExp;
		Refresh(prevLv, prevExp, prevMaxExp, lv, exp, maxExp);
	}
}
