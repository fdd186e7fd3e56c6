/*
 * Shows an icon dialog with a title, message, font size and icons, marks newly obtained characters
 * and plays an effect when asked. The nested handler collects new character IDs from album
 * responses between its Start and Destroy calls. The view hands the handler's list to the dialog
 * when it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;


public class LegendIconDialogView : DialogView 
{
	private UILegendIconDialog m_UIDialog;
	private List<IconView> m_IconList;
	private bool m_PlayEffect;
    private List<int> m_NewCharacterIdList;
    public int  fontsize = 18;

	public LegendIconDialogView(List<IconView> iconList, NewCharacterGetHandler handler, bool playEffect)
	{
		m_IconList = iconList;

		// Keeps a reference to the handler's list, not a copy, so IDs added before OnShow are
		// passed on; a null handler passes null.
		m_NewCharacterIdList = handler != null ? handler.newCharacterIdList : null;
		m_PlayEffect = playEffect;
	}

	protected override void OnShow()
	{
		m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/UIIconAlertDialog", string.Empty).GetComponent<UILegendIconDialog>();
		
		m_UIDialog.SetTitle(titleStr);
		m_UIDialog.SetMsg(messageStr);
        m_UIDialog.m_fontsize = fontsize;
		
		if (!string.IsNullOrEmpty(positiveBtnName))
		{
			m_UIDialog.SetPositiveBtn(positiveBtnName);
		}
		
		m_UIDialog.SetNegativeBtn(!string.IsNullOrEmpty(negativeBtnName));
		
		m_UIDialog.onTapPositive = HandlePositiveBtn;
		m_UIDialog.onTapNegative = HandleNegativeBtn;

		m_UIDialog.SetIconList(m_IconList, m_NewCharacterIdList);
		
		if (m_PlayEffect) 
		{
			m_UIDialog.PlayEffect();
		}
	}
	
	protected override void OnCancel()
	{
		if (m_UIDialog != null) 
		{
			UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);	
		}
	}

	public class NewCharacterGetHandler
	{
		public List<int> newCharacterIdList = new List<int>();
		
		internal NewCharacterGetHandler()
		{
		}
		
        public void Start()
		{
			// Start and Destroy must be paired; OnMsgResponse receives album responses from Start
			// until Destroy removes it.
			NetworkManager.GetHandler().RegisterResponseReceiver((int)legend.LResponseType.Album, OnMsgResponse);
		}
		
		public void Destroy()
		{
			NetworkManager.GetHandler().CancelResponseReceiver((int)legend.LResponseType.Album, OnMsgResponse);
		}
		
		private void OnMsgResponse(LResponse response)
		{
			NewAlbumResponse ress = response as NewAlbumResponse;
			// Every album response appends its ID, so repeats are kept.
			newCharacterIdList.Add(ress.NewCharacterId);
		}
	}
}
