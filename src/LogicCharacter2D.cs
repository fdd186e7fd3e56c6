/*
 * Opens a popup showing the Image taken from the GameObject passed to the constructor; the return
 * tap closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;


public class LogicCharacter2D : LIBUnityUIObj<UICharacter2D>
{


    Image m_2D;
    public LogicCharacter2D(GameObject img)
    {
        m_2D = img.GetComponent<Image>();
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/Character/UICharacter2D", string.Empty);
        UIScript.onTapReturn = Finish;
        UIScript.Refresh(m_2D);
    }


    protected override bool GetPop()
    {
        return true;
    }
}
