/*
 * Shows a sell-item icon dialog with a price from the inherited param, a title, a message, buttons
 * and icons, and marks new character IDs supplied by its own nested handler. The handler listens
 * for album responses between Start and Destroy and appends each new character ID to a list. The
 * view hands that list to the dialog when it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;


public class LegendSellItemIconDialogView : DialogView 
{
	private UILegendSellItemIconDialog m_UIDialog;
	private List<IconView> m_IconList;
	private bool m_PlayEffect;
	private List<int> m_NewCharacterIdList;
	
	public LegendSellItemIconDialogView(List<IconView> iconList, NewCharacterGetHandler handler, bool playEffect)
	{
		m_IconList = iconList;
		
		// Stores the handler's live list by reference, or null when no handler is given.
		m_NewCharacterIdList = handler != null ? handler.newCharacterIdList : null;
		m_PlayEffect = playEffect;
	}
	
	protected override void OnShow()
	{
		m_UIDialog = UIRootPlayerScript.PlayOpenUI("UI/UISellItemIconAlertDialog", string.Empty).GetComponent<UILegendSellItemIconDialog>();

		m_UIDialog.SetPrice (param);
		m_UIDialog.SetTitle(titleStr);
		m_UIDialog.SetMsg(messageStr);

		
		if (!string.IsNullOrEmpty(positiveBtnName))
		{
			m_UIDialog.SetPositiveBtn(positiveBtnName);
		}
		
		m_UIDialog.SetNegativeBtn(!string.IsNullOrEmpty(negativeBtnName));
		
		m_UIDialog.onTapPositive = HandlePositiveBtn;
		m_UIDialog.onTapNegative = HandleNegativeBtn;
		
		m_UIDialog.SetIconList(m_IconList, m_NewCharacterIdList);

	}
	
	protected override void OnCancel()
	{
		if (m_UIDialog != null) 
		{
			UIRootPlayerScript.PlayCloseUI(m_UIDialog.gameObject);	
		}
	}
	
	/// <summary>
	/// A separate type from the handler nested in LegendIconDialogView, so one instance cannot
	/// serve both views.
	/// </summary>
	public class NewCharacterGetHandler
	{
		public List<int> newCharacterIdList = new List<int>();
		
		internal NewCharacterGetHandler()
		{
		}
		
		public void Start()
		{
			NetworkManager.GetHandler().RegisterResponseReceiver((int)legend.LResponseType.Album, OnMsgResponse);
		}
		
		public void Destroy()
		{
			NetworkManager.GetHandler().CancelResponseReceiver((int)legend.LResponseType.Album, OnMsgResponse);
		}
		
		private void OnMsgResponse(LResponse response)
		{
			NewAlbumResponse ress = response as NewAlbumResponse;
			// Duplicates are appended as received.
			newCharacterIdList.Add(ress.NewCharacterId);
		}
	}
}
