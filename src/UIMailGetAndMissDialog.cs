/*
 * Fills a dialog that sorts mail rewards into two lists. For each mail it picks a reward name and
 * an amount. A read mail gets a cloned row with name and amount under the received parent. An
 * unread mail gets a row with the name only under the missed parent. Rows are never cleared here,
 * so each call adds to what is already shown.
 */
using Libra.Unity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMailGetAndMissDialog : UILegendDialog
{
    public GameObject mailGetInfoTemp;
    public Transform mailGetInfoParent;
    public GameObject mailMissInfoTemp;
    public Transform mailMissInfoParent;

    public void SetData(List<MailData> mailList)
    {
        for (int i = 0; i < mailList.Count; i++)
        {
            string mailGetName = string.Empty;
            string mailGetValue = string.Empty;

            // A character reward takes precedence. Otherwise itemList[0] must exist. Either way
            // the amount comes from the first warehouse entry's targetNum.
            if (mailList[i].characterList.Count > 0)
            {
                mailGetName = mailList[i].characterList[0].name;
                mailGetValue = mailList[i].m_PMail.mailWarehouses[0].targetNum + "";
            }
            else
            {
                // The type checks run in this order, and the first match wins. An item that
                // matches none gets the fallback label.
                if (mailList[i].itemList[0] is MoneyData)
                {
                    mailGetName = LocalizationManager.GetInstance().GetString("${UI_EQU_37}");
                }
                else if (mailList[i].itemList[0] is GemData)
                {
                    mailGetName = LocalizationManager.GetInstance().GetString("${UI_SHOP_1}");
                }
                else if (mailList[i].itemList[0] is EquipmentData)
                {
                    mailGetName = (mailList[i].itemList[0] as EquipmentData).name;
                }
                else if (mailList[i].itemList[0] is BaseTxtItemData)
                {
                    mailGetName = (mailList[i].itemList[0] as BaseTxtItemData).name;
                }
                else
                {
                    mailGetName = LocalizationManager.GetInstance().GetString("${UI_ARE_61}");
                }
                mailGetValue = mailList[i].m_PMail.mailWarehouses[0].targetNum + "";
            }

            if (mailList[i].isRead)
            {
                GameObject mialGetInfo = ResourcesLoad.CloneAsset(mailGetInfoTemp);
                mialGetInfo.SetActive(true);
                // The template's first two children must carry Text: child 0 for the name, child 1
                // for the amount.
                mialGetInfo.transform.GetChild(0).GetComponent<Text>().text = mailGetName;
                mialGetInfo.transform.GetChild(1).GetComponent<Text>().text = mailGetValue;
                // Assigning parent keeps the world transform, so the local scale is reset to one
                // afterwards.
                mialGetInfo.transform.parent = mailGetInfoParent;
                mialGetInfo.transform.localScale = Vector3.one;
            }
            else
            {
                GameObject mialMissInfo = ResourcesLoad.CloneAsset(mailMissInfoTemp);
                mialMissInfo.SetActive(true);
                mialMissInfo.transform.GetChild(0).GetComponent<Text>().text = mailGetName;
                // Only the name is written for a missed reward; child 1 of this template is left
                // alone.
                mialMissInfo.transform.parent = mailMissInfoParent;
                mialMissInfo.transform.localScale = Vector3.one;
            }
        }
    }
}
