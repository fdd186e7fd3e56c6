/*
 * Scrolls one line of text leftward from the right edge of a frame. SetMsgs loads a message list
 * and shows the text, Update moves it left each frame, and once the text has fully passed the left
 * anchor, rollingFinishedEvent is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;

public class UIRollingMsg : BaseUGUI
{
	[SerializeField]
	Text m_TxtMsg;

	[SerializeField]
	RectTransform m_Rect;

	List<string> m_MsgList;
	int m_MsgIndex;
	public float speed = 30f;

    public delegate void NoParamFunc();
    public NoParamFunc rollingFinishedEvent;

	public void SetMsgs(List<string> msgList)
	{
		transform.SetAsLastSibling();
		m_MsgList = msgList;
		if(m_MsgList != null && m_MsgList.Count > 0)
		{
			m_MsgIndex = 0;
			Repostion();
			m_TxtMsg.gameObject.SetActive(true);
			m_Rect.gameObject.SetActive(true);
		}
		else
		{
			m_TxtMsg.gameObject.SetActive(false);
			m_Rect.gameObject.SetActive(false);
		}


	}

	void Awake()
	{
		m_TxtMsg.gameObject.SetActive(false);
	}
	void Start()
	{
		// Anchor and pivot at the left middle make anchoredPosition.x the left edge of the text,
		// which Repostion and Update rely on.
		m_TxtMsg.alignment = TextAnchor.MiddleLeft;
		m_TxtMsg.rectTransform.anchorMin = new Vector2(0 , 0.5f);
		m_TxtMsg.rectTransform.anchorMax = new Vector2(0 , 0.5f);
		m_TxtMsg.rectTransform.pivot = new Vector2(0 , 0.5f);
	}

	void Update()
	{
		if(m_TxtMsg.IsActive())
		{	
			m_TxtMsg.rectTransform.anchoredPosition -= new Vector2( speed * Time.deltaTime , 0f);
			// True once the text has moved its own width past the anchor. For example, at speed 30
			// with a 600-wide frame and 300-wide text, this happens after (600 + 300) / 30 = 30 s.
			// The event is then raised on every later frame while this holds.
			if(-m_TxtMsg.preferredWidth > m_TxtMsg.rectTransform.anchoredPosition.x)
			{
				if(rollingFinishedEvent != null)
				{
					rollingFinishedEvent();
				}
			}
		}
	}

	private void Repostion()
	{	
		m_TxtMsg.rectTransform.anchoredPosition = new Vector2(m_Rect.rect.width , m_TxtMsg.rectTransform.anchoredPosition.y);
		m_TxtMsg.text = m_MsgList[m_MsgIndex];
		// Wraps to 0 after the last message; with 3 messages the index runs 0, 1, 2, 0.
		m_MsgIndex = (m_MsgIndex + 1) % m_MsgList.Count;
	}
}
