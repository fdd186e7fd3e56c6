/*
 * Connects a dropdown of four localized sort criteria and an order toggle button to a FriendSort.
 * The criterion index and the order direction are both stored as per-player strings. Init reads
 * both saved values, wires the button and fills the dropdown only on the first call, and applies
 * the sort on every call. A dropdown tap saves and applies the new criterion; a button click flips
 * the direction and swaps the button image. Both then call the refresh callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ComFriendSortDropdown : MonoBehaviour
{
    [SerializeField]
    private Dropdown m_Dropdown;

    [SerializeField]
    private Button m_OrderType;

    private FriendSort m_FriendSort;
    private UnityEngine.Events.UnityAction m_RefreshFunc;

    /// <summary>
    /// Stays 0, the first option, when nothing has been saved.
    /// </summary>
    private int friendListSortIndex;

    private bool m_IsNeedToInit = true;

    //排序的方式,1即为升序，-1即为降序
    private int orderType = 1;

    public void Init(FriendSort sort, UnityEngine.Events.UnityAction refreshFunc)
    {
        m_FriendSort = sort;
        m_RefreshFunc = refreshFunc;

        //获取排序的值
        string tempSortIndex = g.save.SaveDataByKeyValue.GetStringWithPid("FriendListSortIndex");
        // An empty string means no value was saved, so the field default is kept; a non-empty
        // value that is not an integer makes int.Parse throw.
        if (tempSortIndex != string.Empty)
        {
            friendListSortIndex = int.Parse(tempSortIndex);
        }

        //获取升降序值
        string tempOrderType = g.save.SaveDataByKeyValue.GetStringWithPid("FriendListSortOrderType");
        if (tempOrderType != string.Empty)
        {
            orderType = int.Parse(tempOrderType);
        }


        // The listener is added only on the first Init call, so one click flips the order once.
        if (m_IsNeedToInit)
        m_OrderType.onClick.AddListener(delegate()
        {
            //升降序的值取反
            orderType *= -1;
            //改变升降序按钮显示
            SetOrderTypeBtnImage();
            // Pairs the current criterion index with the new direction, then refreshes so the list
            // is redrawn in the new order.
            m_FriendSort.SetSortType((FriendSort.SortType)friendListSortIndex,orderType);
            m_RefreshFunc();
        });

        if (m_IsNeedToInit)
        {
            m_IsNeedToInit = false;
            DropdownListUtils droplist = new DropdownListUtils(m_Dropdown);
            droplist.AddOption(LocalizationManager.GetInstance().GetString("${UI_FRI_19}"));
            droplist.AddOption(LocalizationManager.GetInstance().GetString("${UI_SYS_44}"));
            droplist.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_30}"));
            droplist.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_8}"));
            // The saved index selects the matching option, so the option order must line up with
            // the FriendSort.SortType values.
            droplist.SetValue(friendListSortIndex);
            droplist.onTapItem = TapOption;
        }
        m_FriendSort.SetSortType((FriendSort.SortType)friendListSortIndex,orderType);
    }

    private void TapOption(byte i, object obj)
    {
        //保存点击的条件
        friendListSortIndex = (byte)i;
        // The byte index is stored as its decimal string, which is the form Init parses back with
        // int.Parse.
        g.save.SaveDataByKeyValue.SetStringWithPid("FriendListSortIndex",i.ToString());

        m_FriendSort.SetSortType((FriendSort.SortType)i,orderType);
        m_RefreshFunc();
    }

    //根据现在排列顺序的类型设置相应按钮的图片
    private void SetOrderTypeBtnImage()
    {
        // Only 1 counts as ascending; any other value, including -1, shows the other sprite.
        if (orderType == 1)
        {
            Libra.Unity.UI.PNGs.SetImage(m_OrderType.GetComponent<Image>(), "selectlevel_buttondown", true);
        }
        else
        {
            Libra.Unity.UI.PNGs.SetImage(m_OrderType.GetComponent<Image>(), "selectlevel_buttonup", true);
        }
    }
}
