/*
 * Displays one server entry: its name, a recommended label that is hidden in Awake until
 * SetRecomend is called, and a state text with its color.
 */
using UnityEngine;
using Libra.Unity.UI;
using UnityEngine.UI;

/// <summary>
/// 服务器显示类
/// </summary>
public class UIServerRegionItem : BaseUGUI 
{

    [SerializeField]
    private Text txtName;               // 名称
    [SerializeField]
    private Text txtRecomend;          // 是否推荐
    [SerializeField]
    private Text txtState;             // 服务器当前状态

    private void Awake()
    {
        txtRecomend.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置名称
    /// </summary>
    /// <param name="name"></param>
    public void SetName(string name)
    {
        txtName.text = name;
    }

    /// <summary>
    /// 设置为推荐类型
    /// </summary>
    public void SetRecomend()
    {
        txtRecomend.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置当前服务器状态
    /// </summary>
    /// <param name="state"></param>
    public void SetState(byte state)
    {
        // States 0, 1 and 2 each get a fixed label and color, with each color channel given as a
        // 0–255 value divided by 255. Any other value leaves the text unchanged.
        switch (state)
        {
            case 0:
                txtState.text = "正常";
                txtState.color = Color.black;
                break;
            case 1:
                txtState.text = "流程";
                txtState.color = new Color(34 / 255.0f, 177 / 255.0f, 76 / 255.0f);
                break;
            case 2:
                txtState.text = "火爆";
                txtState.color = new Color(255 / 255.0f, 127 / 255.0f, 39 / 255.0f);
                break;
        }
    }

    /// <summary>
    /// 设置为维护
    /// </summary>
    public void SetMaintenance()
    {
        // Overwrites whatever SetState wrote; UISelectServerRegion calls SetState first, so
        // maintenance wins.
        txtState.text = "维护";
        txtState.color = Color.red;
    }
}
