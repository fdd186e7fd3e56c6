/*
 * UI object that can remember a parent UI; FinishWithFather finishes itself, then cancels that
 * parent through LegendRoot if one was set with SetFatherUI.
 */
using Libra;
using Libra.Unity.UI;

using UnityEngine;

public class ComSecondaryUIObj<T> : LIBUnityUIObj<T> where T : MonoBehaviour
{
    private LIBUIObj m_FatherUI;

    protected LIBUIObj fatherUI
    {
        get { return m_FatherUI; }
    }

    public ComSecondaryUIObj<T> SetFatherUI(LIBUIObj fatherUI)
    {
        m_FatherUI = fatherUI;
        return this;
    }

    protected void FinishWithFather()
    {
        Finish();
        if (m_FatherUI != null)
        {
            LegendRoot.GetInstance().CancelObj(m_FatherUI);
        }
    }
}
