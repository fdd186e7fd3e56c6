/*
 * Message-box view that shows its messages through the rolling-message UI. OnLaunch opens it and
 * hooks its finish event to NotifyToClearMsgs, updates are forwarded to it, and OnClose closes it.
 */
using UnityEngine;
using Libra;
using System.Collections.Generic;
using Libra.Unity.UI;

public  class LegendRollMsgView : MsgBoxView
{
	private UIRollingMsg m_UIRollingMsg;

    protected override void OnLaunch()
	{
		m_UIRollingMsg = UIRootPlayerScript.PlayOpenUI("UI/RollingMsg").GetComponent<UIRollingMsg>();
		m_UIRollingMsg.rollingFinishedEvent = ()=>{ NotifyToClearMsgs();};
	}

	protected override void OnClose()
	{
		if(m_UIRollingMsg != null)
		{
			UIRootPlayerScript.PlayCloseUI(m_UIRollingMsg.gameObject);
		}
	}

	protected override void OnUpdateMsgs(List<string> msgList)
	{
		// Skips the forward when OnLaunch has not stored a view.
		if(m_UIRollingMsg != null)
		{
			m_UIRollingMsg.SetMsgs(msgList);
		}
	}

	protected override void OnPushMsgs(List<string> msgList)
	{
	}
}
