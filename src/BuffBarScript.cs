/*
 * Shows buff icons in a fixed row of slots, with a parallel integer array holding each slot's buff
 * type and 0 for empty. Adding fills the first inactive slot; removing shifts later icons one slot
 * left, keeping active ones packed at the front. Start creates the array, so it must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using legend.battle.logic;

public class BuffBarScript : MonoBehaviour
{

    # region Serialize Data Members

    [SerializeField] private Image[] BuffIcons;

    private int[] BuffType;

    #endregion

    # region Unity Interface Methods

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {
        this.BuffType = new int[BuffIcons.Length];
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() { }

    #endregion

    # region Member Methods

    /// <summary>
    /// 对BuffBar添加BufficonsIcon（注意，要在外面修改数据）
    /// </summary>
    /// <param name="type">传入BuffType，即可加上相应的Buff图标</param>
    public void SetBuffIcon(BuffType type)
    {
        // Nothing happens if no sprite exists for the type, or if every slot is already active.
        Sprite sprite = PNGs.LoadSprite("buff" + ((int) type));
        if (sprite == null) return;
        for (int i = 0; i < BuffIcons.Length; i++)
        {
            if (!BuffIcons[i].gameObject.activeSelf)
            {
                BuffIcons[i].gameObject.SetActive(true);
                PNGs.SetImage(GetIconSprite(BuffIcons[i]), "buff" + ((int)type), true);
                BuffType[i] = (int) type;
                break;
            }
        }
    }
    /// <summary>
    /// 移除BuffBar上Buff的图标（注意，要在外面修改数据）
    /// </summary>
    /// <param name="type">传入BuffType，即可移除相应的Buff图标</param>
    public void RemoveBuffIcon(BuffType type)
    {
        for (int i = 0; i < BuffType.Length; i++)
        {
            if (BuffType[i] == (int) type)
            {
                UpdateBuffBar(i);
                break;
            }
        }
    }

    private Image GetIconSprite(Image bufficon)
    {
        // The sprite sits on the first child's Image, not the slot's own.
        return bufficon.transform.GetChild(0).GetComponent<Image>();
    }

    private void UpdateBuffBar(int index)
    {
        // Removing at index 1 from types 3,5,7,0 copies 7 into slot 1, clears slot 2 because slot
        // 3 is inactive, then clears the last slot: 3,7,0,0.
        for (int i = index; i + 1 < BuffType.Length; i++)
        {
            if (BuffIcons[i + 1].gameObject.activeInHierarchy)
            {
                GetIconSprite(BuffIcons[i]).sprite = GetIconSprite(BuffIcons[i + 1]).sprite;
                BuffType[i] = BuffType[i + 1];
            }
            else
            {
                BuffIcons[i].gameObject.SetActive(false);
                BuffType[i] = 0;
            }
        }
        int last = BuffType.Length - 1;
        BuffIcons[last].gameObject.SetActive(false);
        BuffType[last] = 0;
    }
    #endregion
}
