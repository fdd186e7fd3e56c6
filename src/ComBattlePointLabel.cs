/*
 * Displays a battle point value and animates changes to it. The first SetBattlePoint after Awake
 * or Reset only writes the number. Later calls run a coroutine that shows a coloured delta, waits
 * 0.8 s, slides the number to centre over 0.2 s, then counts from the old value to the new one
 * over 0.8 s. A call made mid-animation stops it, writes the new value and makes it the baseline.
 * The restarted coroutine then finds no change and ends at once. m_LastBattlePoint is the value
 * each count starts from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComBattlePointLabel : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtBattlePoint;
	
	[SerializeField]
	private Text m_TxtBattlePointChange;


	[SerializeField]
	private Animator m_AnimBattlePointChange;

	[SerializeField]
	private string m_StateNameBattlePointZoomOut;

	[SerializeField]
	private string m_StateNameBattlePointReset;

	[SerializeField]
	private HorizontalLayoutGroup m_HorizontalLayoutGroup;

	private bool b_Init;
	private int m_LastBattlePoint;		//用來被Start Battle Point Change判斷

	private bool b_AnimationPlaying;

	/// <summary>
	/// Clears initialisation, so the next SetBattlePoint writes its value without animating.
	/// </summary>
	public void Reset()
	{
		b_Init = false;
		b_AnimationPlaying = false;
		this.StopAllCoroutines();
	}
	
	public void SetBattlePoint(int value)
	{
		if (b_Init)
		{
			//當有動畫播放時
			if (b_AnimationPlaying)
			{
				m_TxtBattlePoint.text = string.Empty + value;
				m_TxtBattlePointChange.text = string.Empty;
				m_LastBattlePoint = value;

				b_AnimationPlaying = false;
				this.StopAllCoroutines();
			}

			// Starts even after an interruption. With the baseline already equal to value, it
			// exits at the zero-delta check.
			this.StartCoroutine(StartBattlePointChange(value));
		}
		else
		{
			m_LastBattlePoint = value;
			m_TxtBattlePoint.text = string.Empty + value;
			m_TxtBattlePointChange.text = string.Empty;
			b_Init = true;
		}
	}

	private void Awake()
	{
		b_Init = false;
		m_TxtBattlePointChange.text = string.Empty;
	}

	private IEnumerator StartBattlePointChange(int value)
	{
		b_AnimationPlaying = true;

		//1. Zoom In
		m_AnimBattlePointChange.SetTrigger(m_StateNameBattlePointReset);
		m_AnimBattlePointChange.SetBool(m_StateNameBattlePointZoomOut, false);

		m_TxtBattlePointChange.transform.SetAsLastSibling();
		m_HorizontalLayoutGroup.enabled = true;

		// Only the size of the change is kept, and the sign comes from the comparison below. For
		// example, 1200 to 1150 shows a red "-50".
		int delta = Mathf.Abs(value - m_LastBattlePoint);
		string changeStr = string.Empty;

		if (delta == 0)
		{
			b_AnimationPlaying = false;
			yield break;
		}

		if (value > m_LastBattlePoint)
		{
			changeStr = ConstantData.AddColorToTxt("+" + delta, "ACF68FFF");
		}
		else if (value < m_LastBattlePoint)
		{
			changeStr = ConstantData.AddColorToTxt("-" + delta, "FF3B31FF");
		}

		m_TxtBattlePointChange.text = changeStr;

		//2. Zoom Out
		yield return new WaitForSeconds(0.8f);
		m_HorizontalLayoutGroup.enabled = false;
		m_TxtBattlePointChange.text = string.Empty;

		m_AnimBattlePointChange.SetBool(m_StateNameBattlePointZoomOut, true);

		Vector3 orignalPos = m_TxtBattlePoint.rectTransform.position;

		// Moves the anchors to centre while keeping the world position, so the text doesn't jump.
		// The one-frame wait lets anchoredPosition be recomputed against the new anchors.
		m_TxtBattlePoint.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		m_TxtBattlePoint.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		m_TxtBattlePoint.rectTransform.position = orignalPos;
		//a重／／設anchor
		yield return 0;	//update just once, calculate the real local position

		float startTime = Time.time;
		float timePass = Time.time - startTime;
		float duration = 0.2f;
		Vector2 battlePointPos = m_TxtBattlePoint.rectTransform.anchoredPosition;
		float startBattlePointX = battlePointPos.x;

		while (timePass < duration)
		{
			// Scales the start x linearly toward zero, so halfway through (0.1 s) x is half its
			// starting value.
			m_TxtBattlePoint.rectTransform.anchoredPosition = new Vector2(startBattlePointX * (duration - timePass) / duration, m_TxtBattlePoint.rectTransform.anchoredPosition.y);
			yield return 0;
			timePass = Time.time - startTime;
		}

		//counting
		startTime = Time.time;
		timePass = Time.time - startTime;
		duration = 0.8f;

		while (timePass < duration)
		{
			// Interpolates and truncates. From 1000 to 1200, 0.4 s into 0.8 s, this shows 1100.
			m_TxtBattlePoint.text = string.Empty + (int)(m_LastBattlePoint + (value - m_LastBattlePoint) * timePass / duration);
			yield return 0;
			timePass = Time.time - startTime;
		}

		// The loop ends before reaching full duration, so the exact target is written here.
		m_TxtBattlePoint.text = string.Empty + value;
		m_TxtBattlePointChange.text = string.Empty;

		m_LastBattlePoint = value;


		//3. Zoom In
		m_AnimBattlePointChange.SetBool(m_StateNameBattlePointZoomOut, false);

		// Puts the delta text back last and re-enables the layout, matching the state set at the
		// start.
		m_TxtBattlePointChange.transform.SetAsLastSibling();
		m_HorizontalLayoutGroup.enabled = true;

		b_AnimationPlaying = false;
	}
}
