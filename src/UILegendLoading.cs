/*
 * Loading overlay that installs the UILoading prefab on create and removes it on destroy. While it
 * lives, it can run a countdown of TIME_OUT seconds that calls onTimeout.
 */
using UnityEngine;
using UnityEngine.Events;
using Libra;
using Libra.Unity;
using Libra.Unity.UI;

public  class UILegendLoading : LIBUIObj
{
	/// <summary>
	/// Public static and not read-only, so a change affects every overlay created after it.
	/// </summary>
	public static  float TIME_OUT = 15f;

	public bool enableTimeout;
	public UnityAction onTimeout;
	private GameObject m_Prefab;
	private Timer.ITimerHandler m_Timer;

	public UILegendLoading()
	{
		enableTimeout = true;
		onTimeout = delegate(){};
	}

	protected override void OnCreate()
	{
		base.OnCreate();
		m_Prefab = UIRootScript.InstallUIPrefab("UI/Loading/UILoading");

		if(enableTimeout)
		{
			m_Timer = Timer.CreateTimer();
			// The callback reads onTimeout when the timer fires, so a handler assigned after
			// OnCreate is still the one called.
			m_Timer.SetCountdown(TIME_OUT).SetCallback(()=>
			{
				onTimeout();
			}).StartTimer();
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		UIRootScript.UninstallUIPrefab(m_Prefab);

		if(enableTimeout && m_Timer != null)
		{
			m_Timer.DestroyTimer();
			m_Timer = null;
		}
	}

	protected override bool GetPop()
	{
		return true;
	}
}
