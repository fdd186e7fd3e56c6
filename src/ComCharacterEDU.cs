/*
 * Base for character-training UI objects. On creation it opens the shared character background
 * unless one is already open, and replaces the scene fog with a grey-blue linear fog. OnDestroy
 * closes that background and restores the saved fog settings. ShowBG and HideBG resume or hide it,
 * and they do nothing when this instance did not open it.
 */
using Libra.Unity.UI;
using UnityEngine;
public class ComCharacterEDU<T> : LIBUnityUIObj<T> where T : MonoBehaviour
{
	public CharacterData characterData;

	public ComCharacterEDU(CharacterData chardata)
	{
		characterData = chardata;
	}

	#region  2014-12-5 修改

	protected UICharacterEDUBG m_UICharacterEDUBG;

	protected override void OnCreate()
	{
		base.OnCreate();
		Create();
	}

	public void Create()
	{
		// 如果沒有，重新創建它;
		if (Libra.Unity.UI.UIRootScript.SearchUI("UICharacterEDUBG") == null)
		{

			// If a background already exists, m_UICharacterEDUBG stays null. This instance then
			// neither closes it nor restores fog on destroy.
			m_UICharacterEDUBG = Libra.Unity.UI.UIRootPlayerScript.PlayOpenUI("UI/Character/UICharacterEDUBG", string.Empty).GetComponent<UICharacterEDUBG>();

			m_UICharacterEDUBG.m_CharData = characterData;

			m_UICharacterEDUBG.Update3DCharacter();

			// Saves the current fog before overriding it, so OnDestroy can put every setting back.
			fog = RenderSettings.fog;
			fogColor = RenderSettings.fogColor;
			fogDensity = RenderSettings.fogDensity;
			fogStartDistance = RenderSettings.fogStartDistance;
			fogEndDistance = RenderSettings.fogEndDistance;
			fogMode = RenderSettings.fogMode;
			float ratioz = 1.0f;
			RenderSettings.fog = true;
			// Each hex byte is scaled to 0–1. Density stays unchanged, and linear fog runs from 70
			// to 110.
			RenderSettings.fogColor = new Color(0x7A / 255.0f, 0x92 / 255.0f, 0x9C / 255.0f);
			RenderSettings.fogDensity = fogDensity;
			RenderSettings.fogStartDistance = 70 * ratioz;
			RenderSettings.fogEndDistance = 110 * ratioz;
			RenderSettings.fogMode = FogMode.Linear;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (m_UICharacterEDUBG != null)
		{
			UIRootPlayerScript.PlayCloseUI(m_UICharacterEDUBG.gameObject);

			RenderSettings.fog = fog;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogDensity = fogDensity;
			RenderSettings.fogStartDistance = fogStartDistance;
			RenderSettings.fogEndDistance = fogEndDistance;
			RenderSettings.fogMode = fogMode;
		}
	}

	bool fog;
	Color fogColor;
	float fogDensity;
	float fogStartDistance;
	float fogEndDistance;
	FogMode fogMode;

	protected void ShowBG()
	{
		if (m_UICharacterEDUBG != null)
		{
			UIRootPlayerScript.PlayResumeUIFromHide(m_UICharacterEDUBG.gameObject);
		}
	}

	protected void HideBG()
	{
		if (m_UICharacterEDUBG != null)
		{
			UIRootPlayerScript.PlayHideUI(m_UICharacterEDUBG.gameObject);
		}
	}

	#endregion  2014-12-5 修改
}
