/*
 * Army choice screen that forwards its battle and back buttons to an IForamtionBack controller,
 * which SetController must supply before either button is clicked.
 */
using UnityEngine;
using Libra.Unity.UI;
using System;

public class UIChooseArmy : BaseUGUI
{
	[SerializeField]
	private GameObject escBtn;

	public GameObject battleBtn;

	private DateTime lastClickBattleTime;

	private IForamtionBack mController;

	public void SetController(IForamtionBack controller)
	{
		this.mController = controller;
		lastClickBattleTime = DateTime.Now;
	}

	void Start () {
		AddBtnDelegateEvent(battleBtn, OnHandleBattle);
        AddBtnDelegateEvent(escBtn, OnHandleBtnEsc);
    }

    public void OnHandleBattle (GameObject btn) {
        // A battle click within 500 ms of the last accepted one, or of SetController, is dropped.
        // For example, clicks at 0.3 s and then 0.7 s after SetController: the first is dropped
        // and the second accepted.
        if ((DateTime.Now - lastClickBattleTime).TotalMilliseconds > 500)
        {
            this.lastClickBattleTime = DateTime.Now;
            this.mController.ClickBttle();
        }
        else
        {
            Debug.LogError("2yang2森破");
        }
	}

	public void OnHandleBtnEsc(GameObject btn)
	{
		mController.ClickEsc();
	}

	public interface IForamtionBack
	{
		void ClickEsc();
		void ClickBttle();
	}
}
