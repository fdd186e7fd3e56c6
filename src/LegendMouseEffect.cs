/*
 * Shows click effects from a fixed pool of RectTransforms. Awake gives each one an
 * AutoDisableScript with lifeTime 2 and hides it, and each mouse-down activates the first hidden
 * one at the pointer position.
 */
using UnityEngine;

using Libra.Unity;
using Libra.Unity.UI;

public class LegendMouseEffect : BaseUGUI , IMouseEffect
{
	[SerializeField]
	RectTransform[] m_EffectList;

	public void OnMouseDown(Vector2 pos)
	{
		RectTransform rt = GetDisableEffect();
		// When every effect in the pool is active the click shows nothing, so the array length
		// caps how many effects show at once.
		if(rt != null)
		{
			rt.gameObject.SetActive(true);
			rt.anchoredPosition = pos;
		}
	}
	public void OnMouseMove(Vector2 pos)
	{
	}
	public void OnMouseUp(Vector2 pos)
	{
	}

	public RectTransform GetRectTransform()
	{
		return rectTransform;
	}

	private RectTransform GetDisableEffect()
	{
		foreach (RectTransform rt in m_EffectList)
		{
			if(!rt.gameObject.activeSelf)
			{
				return rt;
			}
		}
		return null;
	}

	void Awake()
	{
		foreach (RectTransform rt in m_EffectList)
		{
			AutoDisableScript script = rt.gameObject.GetComponent<AutoDisableScript>();
			if(script == null)
			{
				script = rt.gameObject.AddComponent<AutoDisableScript>();
			}
			script.lifeTime = 2f;

			rt.gameObject.SetActive(false);
		}
	}
}
