/*
 * Character list screen on the shared base list, with single select, a character filter and sort,
 * at least 28 grid cells and an optional exit-formation button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICharacterList : UIBaseCharacterList
{
	public delegate void ExitUI();
	public ExitUI onExitFormation;
	[SerializeField]
	GameObject m_BtnExitFormation;

	public void Refresh(List<CharacterData> charList)
	{
		SetData (charList);
		RefreshIcons ();
	}

	void Awake()
	{
		AddBtnDelegateEvent (m_BtnExitFormation, OnExitFormation);
		InitSingleSelect (new CharFilter (), new ChangeCharSort ());
		minGridCount = 28;
	}

	void OnExitFormation(GameObject obj)
	{
		// If no handler is assigned, the button click does nothing.
		if (onExitFormation != null)
			onExitFormation.Invoke ();
	}

	public void ShowExitFormationBtn()
	{
		m_BtnExitFormation.SetActive (true);
	}
}
