using g.txt;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group of event levels in UIActivityLevel: the group's name and its tries left.
/// </summary>
public class ComActivityLevelGroup : MonoBehaviour
{
    [SerializeField]
    private Text m_TxtName;
    [SerializeField]
    private Text m_TxtSurplusNum;

    public void SetData(TXTFactory.TXTlevelactivity table)
    {
        m_TxtName.text = LocalizationManager.GetInstance().GetString(table.name);
    }

    public void SetSurplusNum(int num)
    {
        m_TxtSurplusNum.text = num.ToString();
    }
}
