/*
 * Pop-up text that SetData grows and then fades, reporting the end through onEsc.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;
using DG.Tweening;

public class UIPopAutoAlphaText : BaseUGUI
{
	public Text msgTxt;

    public delegate void EscEvent();
	public EscEvent onEsc;
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}

	public void SetData(string str)
	{
		msgTxt.text = str;
		msgTxt.transform.localScale = Vector3.zero;
		// Scales from 0 to 1.5 in 0.55 s, then settles to 1 in 0.25 s. The fade waits 2 s, lasts
		// 1.5 s and then calls onEsc, about 3.5 s after SetData.
		msgTxt.transform.DOScale(1.5f, 0.55f).OnComplete(()=>
		{
			msgTxt.transform.DOScale(1f, 0.25f);
		});
		msgTxt.DOFade(0, 1.5f).SetDelay(2f).OnComplete(()=>
		{
			onEsc();
		});
	}
}
