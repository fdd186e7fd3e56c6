/*
 * Confirmation dialog for refreshing arena rivals, showing a message, a price and positive and
 * negative buttons whose listener setters add handlers rather than replace them.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIRefreshArenaRivalDialog : MonoBehaviour
{
    [SerializeField]
    private LinkImageText m_TxtMsg;
    [SerializeField]
    private Text m_TxtPrice;
    [SerializeField]
    private Button m_BtnPositive;
    [SerializeField]
    private Button m_BtnNegative;

    public UnityAction onTapPositive { set { m_BtnPositive.onClick.AddListener(value); } }
    public UnityAction onTapNegative { set { m_BtnNegative.onClick.AddListener(value); } }

    public void SetMsg(string str)
    {
        //重置图片大小
        string replaceStr = " size=" + (m_TxtMsg.fontSize * 5 / 4) + " width=1 />";
        str = str.Replace("></img>", replaceStr);
        str = str.Replace("\"", string.Empty);
        str = str.Replace("img src ", "quad name");
        m_TxtMsg.text = str;
    }
    public void SetPrice(int price)
    {
        m_TxtPrice.text = string.Empty + price;
    }
}
