/*
 * Wraps one server mail (PMail) for the mail UI. The constructor turns the mail's attachment
 * records into two lists, items and heroes, which isHasGifts and CreateGiftIcons read later. The
 * other properties read PMail directly. They derive the mail type, the read flag, the dates, and
 * sprite names or text colors that switch on whether the mail has been read. Sort puts unread
 * mails first, and larger ids first inside each group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;
using g.formula;
using legend.battle.logic;

/// <summary>
/// 游戏中的数据分类，其中之一
/// 邮件 数据
/// </summary>
public class MailData
{
    #region 内部类
    /// <summary>
    /// Unread sorts before read, and within the same read flag the larger mailId comes first.
    /// Example: unread id 5 vs read id 9 returns -1 at the first check. Two unread mails with ids 9
    /// and 5 return -1 because 9 &gt; 5.
    /// </summary>
    private class MailDataSort : IComparer<MailData>
    {
        public int Compare(MailData a, MailData b)
        {
            if (!a.isRead && b.isRead)
            {
                return -1;
            }
            if (a.isRead && !b.isRead)
            {
                return 1;
            }
            if (a.mailId > b.mailId)
            {
                return -1;
            }
            if (a.mailId < b.mailId) 
            {
                return 1;
            }
            return 0;
        }
    }
    #endregion

    public PMail m_PMail;		// 邮件 数据结构
        
    /// <summary>
    /// Filled only by the constructor; the itemList and characterList properties hand out these
    /// same list instances.
    /// </summary>
    private List<IItemData> m_ItemList = new List<IItemData>();
    private List<CharacterData> m_CharacterList = new List<CharacterData>();

    #region property
    /// <summary>
    /// 邮件类型
    /// </summary>
    public ConstantMailType mailType
    {
        get
        {
            // Only the PlayerToPlayer and Spirit types count as Friend; every other type value,
            // including unknown ones, reports System.
            if (m_PMail.type == (sbyte)ConstantMailType.PlayerToPlayer || m_PMail.type == (sbyte)ConstantMailType.Spirit)
            {
                return ConstantMailType.Friend;
            }
            else
            {
                return ConstantMailType.System;
            }
        }
    }

    /// <summary>
    /// 是否已读
    /// </summary>
    public bool isRead
    {
        get
        {
            return m_PMail.status != ConstantMailStatus.Unread;
        }
    }

    /// <summary>
    /// 邮件ID
    /// </summary>
    public int mailId
    {
        get { return (int)m_PMail.id; }
    }

    /// <summary>
    /// 邮件标题
    /// </summary>
    public string mailTitle
    {
        get { return m_PMail.title; }
    }

    /// <summary>
    /// 邮件内容
    /// </summary>
    public string mailContent
    {
        get { return m_PMail.text; }
    }

    public sbyte[] mailSenderId
    {
        get { return m_PMail.senderId; }
    }

    /// <summary>
    /// 邮件发送者
    /// </summary>
    public string mailSender
    {
        get { return m_PMail.senderName; }
    }

    /// <summary>
    /// 邮件发送时间
    /// </summary>
    public string mailSendDate
    {
        get
        {
            // Formats as year, month and day joined with '-', without zero padding, so
            // single-digit months and days print as one digit.
            System.DateTime dataTime = m_PMail.sendTime;
            return dataTime.Year.ToString() + "-" + dataTime.Month.ToString() + "-" + dataTime.Day.ToString();
        }
    }

    /// <summary>
    /// 邮件领取时间
    /// </summary>
    public string mailDeadLine
    {
        get
        {
            // The deadline is the send time plus a number of seconds evaluated from the
            // mail-exist-time formula, formatted the same way as mailSendDate.
            System.DateTime dataTime = m_PMail.sendTime.AddSeconds(GFormula.runIntFormula(ConstantData.Frm_MailExistTime));
            return dataTime.Year.ToString() + "-" + dataTime.Month.ToString() + "-" + dataTime.Day.ToString();
        }
    }

    /// <summary>
    /// 是否拥有附件
    /// </summary>
    public bool isHasGifts
    {
        get
        {
            // True when the constructor collected at least one item or hero attachment.
            return itemList.Count > 0 || characterList.Count > 0;
        }
    }

    public List<IItemData> itemList
    {
        get { return m_ItemList; }
    }

    public List<CharacterData> characterList
    {
        get { return m_CharacterList; }
    }

    #region property UI相关
    /// <summary>
    /// 邮件类型图片文件名
    /// </summary>
    public string mailTypeIconSpriteName
    {
        get
        {
            // The read check comes first, so a read mail shows the read icon whatever its type.
            if (isRead)
            {
                return "mail_read";
            }
            if (mailType == ConstantMailType.System)
            {
                return "mail_system";
            }
            if (mailType == ConstantMailType.Friend)
            {
                return "mail_friend";
            }

            return string.Empty;
        }
    }

    public string mailTitleBGSpriteName
    {
        get
        {
            if (isRead)
            {
                return "mail_orange";
            }
            return "mail_green";
        }
    }

    public string mailBGSpriteName
    {
        get
        {
            if (isRead)
            {
                return "mail_frame_o";
            }
            return "mail_frame_g";
        }
    }

    public Color mailSenderTxtColor
    {
        get
        {
            if (isRead)
            {
                // The RGB bytes are divided by 255 to fit Unity's 0–1 Color range. The read and
                // unread colors are the same for the sender text and the date text.
                return new Color(153.0f / 255.0f, 83.0f / 255.0f, 46.0f / 255.0f, 1.0f);
            }
            return new Color(48.0f / 255.0f, 102.0f / 255.0f, 24.0f / 255.0f, 1.0f);
        }
    }

    public Color mailSendDataTxtColor
    {
        get
        {
            if (isRead)
            {
                return new Color(153.0f / 255.0f, 83.0f / 255.0f, 46.0f / 255.0f, 1.0f);
            }
            return new Color(48.0f / 255.0f, 102.0f / 255.0f, 24.0f / 255.0f, 1.0f);
        }
    }
    #endregion

    #endregion

    #region function
    public MailData(PMail mail)
    {
        m_PMail = mail;

        // A null attachment array leaves both lists empty.
        if (m_PMail.mailWarehouses != null)
        {
            foreach (PMailWarehouse gift in m_PMail.mailWarehouses)
            {
                // Attachment types not listed here are ignored.
                switch (gift.type)
                {
                    case ConstantMailWarehouseType.Hero:
                        m_CharacterList.Add(new CharacterData(gift.targetId, 1, CharacterOwnership.Self, 0, null,false));
                        break;
                    case ConstantMailWarehouseType.Item:
                        // The item count is narrowed to short for Create. For equipment gifts, the
                        // gift's secondary id and secondary attribute value are copied onto the
                        // created item's PItem, and RefreshValue is called after both are set.
                        BaseTxtItemData item = BaseTxtItemData.Create(gift.targetId,(short)gift.targetNum, false, 0);
                        if (item is EquipmentData)
                        {
                            EquipmentData equipmentData = (EquipmentData)item;
                            equipmentData.PItem.secondaryId = gift.targetSecondary_id;
                            equipmentData.PItem.specificSecondaryAttributeValue = gift.targetSpecificSecondaryAttributeValue;
                            equipmentData.RefreshValue();
                        }
                        m_ItemList.Add(item);
                        break;
                    case ConstantMailWarehouseType.Gold:
                        m_ItemList.Add(new MoneyData(gift.targetNum));
                        break;
                    case ConstantMailWarehouseType.Gem:
                        m_ItemList.Add(new GemData(gift.targetNum));
                        break;
                    case ConstantMailWarehouseType.ArenaScore:
                        m_ItemList.Add(new ArenaScoreData(gift.targetNum));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 创建当前邮件的礼物图标（用于邮件Item显示）
    /// </summary>
    public List<IconView> CreateGiftIcons()
    {
        List<IconView> iconList = new List<IconView>();

        // At most three icons are created in total, items first. Example: 2 items and 5 heroes
        // give 2 item icons plus 1 hero icon, and 4 items give 3 item icons and no hero icons.
        int m_ItemCount = itemList.Count <= 3 ? itemList.Count : 3;
        for (int i = 0; i < m_ItemCount; i++)
        {
            iconList.Add(LegendItemIcon.Create(itemList[i], false));
        }
        // Heroes only fill the slots left over from 3 minus the item icons already added.
        int m_CharCount = characterList.Count <= 3 - m_ItemCount ? characterList.Count : 3 - m_ItemCount;
        for (int i = 0; i < m_CharCount; i++)
        {
            iconList.Add(LegendCharIcon.Create(characterList[i], false));
        }
        
        return iconList;
    }

    /// <summary>
    /// List.Sort is unstable, but ties only occur for mails with the same read flag and the same
    /// id.
    /// </summary>
    public static void Sort(List<MailData> dataList)
    {
        dataList.Sort(new MailDataSort());
    }
    #endregion
}
