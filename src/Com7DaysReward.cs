/*
 * Renders one day of a seven-day sign-in reward grid. Set stores the SignInData and fills the
 * label and icon from the first reward kind it finds: gems, then an item, then a character. It
 * then picks an idle animation trigger by comparing the day with the player's sign-in progress.
 * PlayChecking fires the dynamic trigger and starts a coroutine that waits until the animator
 * leaves the named state, then hands the stored data to the callback. Set must run before
 * PlayChecking, because PlayChecking reads m_SignInData.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Libra.Unity.UI;
using System.Collections.Generic;
using System.Collections;

/**
 *七日登陆的子节点控件
 **/
public class Com7DaysReward : ComIcon {
    [SerializeField]
    [Header("7Days")]
    Image m_ImgIcon;

    [SerializeField]
    ComIcon m_ItemIcon;

    //动画控制
    [SerializeField]
    Animator m_Anim;

    //礼物文本或者名称
    [SerializeField]
    Text m_TxtReward;

    //签到的天数文本
    [SerializeField]
    Text m_TxtDay;

    //以下是装备的详细信息
    [Header("LastDay")]
    [SerializeField]
    Text m_TxtLv;           //装备等级

    [SerializeField]
    ComAbility[] m_ComMainAbility;
    [SerializeField]
    ComAbility[] m_ComSubAbility;

    /// <summary>
    /// 动画播放完成回调
    /// </summary>
    public UnityAction<SignInData> onCheckingAnimationOver = (a) =>
    {

    };

    /// <summary>
    /// Saved by Set for PlayChecking and StartToWait, which read its dynamic trigger and state name
    /// from it. It is null until Set runs.
    /// </summary>
    SignInData m_SignInData;

    //设置该7日奖励子节点状态
    public void Set(SignInData data)
    {
        //将父节点传过来的数据存下来，供动画完成后派送
        m_SignInData = data;

        GiftData zLRewardData = data.giftData;
        if (m_TxtReward != null)
        {
            // The branches are exclusive and tried in priority order: gems, then itemDataList[0],
            // then charDataList[0]. Further entries in either list are never shown.
            if (zLRewardData.gemData != null)
            {
                m_TxtReward.text = LocalizationManager.GetInstance().GetString("${UI_ACH_17}", zLRewardData.gemData.GetCount());
                if (m_ImgIcon != null)
                {
                    m_ImgIcon.gameObject.SetActive(true);
                    PNGs.SetImage(m_ImgIcon, zLRewardData.GetItemSpriteName(), true);
                    m_ImgIcon.SetNativeSize();
                }
            }
            else if (zLRewardData.itemDataList.Count > 0)
            {
                BaseTxtItemData d = zLRewardData.itemDataList[0].Clone();
                // For equipment, the level is raised to maxlv and RefreshValue is called before
                // the abilities are read, so the panel shows max-level stats.
                EquipmentData equip = d as EquipmentData;
                if (equip != null)
                {
                    equip.PItem.lv = (sbyte)equip.maxlv;
                    equip.RefreshValue();
                    m_TxtReward.text = equip.name;
                    m_TxtLv.text = LocalizationManager.GetInstance().GetString("${UI_ACH_20}");
                    // Each slot i is activated only for an ability that exists. Each array needs
                    // at least as many slots as the equipment has abilities, or indexing throws.
                    // Slots past the count keep whatever active state they already had.
                    for (int i = 0, iMax = equip.mainAbility.Count; i < iMax; i++)
                    {
                        m_ComMainAbility[i].gameObject.SetActive(true);
                        m_ComMainAbility[i].Set(equip.mainAbility[i]);
                    }

                    for (int i = 0, iMax = equip.subAbility.Count; i < iMax; i++)
                    {
                        m_ComSubAbility[i].gameObject.SetActive(true);
                        m_ComSubAbility[i].Set(equip.subAbility[i]);
                    }
                }
                else
                    m_TxtReward.text = d.name;

                if (m_ItemIcon != null)
                {
                    m_ItemIcon.gameObject.SetActive(true);
                    LegendItemIcon item = (LegendItemIcon)LegendItemIcon.Create(d, false);
                    item.enableLongTouchForDetail = false;
                    m_ItemIcon.SetupIcon(LegendItemIcon.Create(d, false));
                    m_ItemIcon.rectTransform.anchoredPosition = new Vector2(0, 15f);
                }
            }
            else if (zLRewardData.charDataList.Count > 0)
            {
                CharacterData character = zLRewardData.charDataList[0];
                m_TxtReward.text = character.name;
                if (m_ItemIcon != null)
                {
                    m_ItemIcon.gameObject.SetActive(true);
                    LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(character, true);
                    icon.enableLongTouchForDetail = false;
                    m_ItemIcon.SetupIcon(LegendCharIcon.Create(character, true));
                }
            }
        }
        if (m_TxtDay != null) m_TxtDay.text = LocalizationManager.GetInstance().GetString("${UI_ACH_18}", data.day);
        // Days beyond the player's current sign-in count get the normal trigger, and days already
        // reached get the static one. For example, if Get7Day() returns 3, day 4 plays normal and
        // day 3 plays static.
        if (GameData.GetInstance().Get7Day() < data.day)
        {
            m_Anim.SetTrigger(data.normalAnimTrigger);
        }
        else
        {
            m_Anim.SetTrigger(data.staticAnimTrigger);
        }
    }

    //动画完成之后回调
    public void PlayChecking(UnityAction<SignInData> callback)
    {
        // m_SignInData is dereferenced here, so Set must have been called first.
        m_Anim.SetTrigger(m_SignInData.dynamicAnimTrigger);
        onCheckingAnimationOver = callback;
        StartCoroutine(StartToWait());
    }

    void Awake()
    {
        if (m_ImgIcon != null)
            m_ImgIcon.gameObject.SetActive(false);
        //不加这两句话是因为再在unity里面调序列化编辑参数的时候会有一瞬间显示错别的图，就这么个bug
        if (m_ItemIcon != null)
            m_ItemIcon.gameObject.SetActive(false);
    }

    //等动画结束之后再派发
    IEnumerator StartToWait()
    {
        // The one-second delay gives the animator time to enter the dynamic state. Without it, the
        // loop below could still see the previous state and exit at once.
        yield return new WaitForSeconds(1);
        // Polls once per frame while animator layer 0 is in the dynamic state. Yielding 0 waits
        // one frame.
        while (m_Anim.GetCurrentAnimatorStateInfo(0).IsName(m_SignInData.dynamicAnimState))
        {
            yield return 0;
        }
        // The callback is read from the shared field at this point. If PlayChecking is called
        // again before this line runs, both coroutines invoke the newer callback.
        onCheckingAnimationOver(m_SignInData);
    }
}
