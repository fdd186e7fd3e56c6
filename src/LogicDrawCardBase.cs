/*
 * Gives shared draw-screen logic, generic over the UI script type. Skipping clears the name label,
 * sets the camera animator's back flag, restores the first UI and disables the drag wheel.
 */
using UnityEngine.Events;
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;

public class LogicDrawCardBase <T> : LIBUnityUIObj<T> where T : UIDrawCardBase
{
	protected void OpenShop()
	{
		Debug.Log("打开商店");
	}

    void OnSkip()
    {
        UIDrawCardBase ui = UIScript;
        ui.ClearNameLabel();
        Camera.main.GetComponent<Animator>().SetBool("back", true);
        ui.EnableFirstUI();
        ui.EnableDragZhuanPan(false);
    }
    void EnableDetailUI(DrawCardData cardData)
    {
        //展示画卡信息
        LogicDrawCardDataDetail obj = new LogicDrawCardDataDetail(cardData);
        // The detail object calls BackFromCardDataDetail on this UI when it finishes.
        obj.uiDrawCard = (UIDrawCardBase)this.UIScript;
        LegendRoot.GetInstance().ActiveObj(obj);
    }
    void OnLock()
    {
        UIDrawCardBase ui = UIScript;
        ui.Skip();
    }
}
