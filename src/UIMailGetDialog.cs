/*
 * Fills a dialog listing every mail's reward, whether or not the mail was read. For each mail it
 * picks a name and an amount, clones the template row, fills its two Text children and adds it
 * under the parent. Calling it again appends more rows.
 */
using Libra.Unity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIMailGetDialog : UILegendDialog
{
    public GameObject mailGetInfoTemp;
    public Transform mailGetInfoParent;

    public void SetData(List<MailData> mailList)
    {
        for (int i = 0; i < mailList.Count; i++)
        {
            string mailGetName = string.Empty;
            string mailGetValue = string.Empty;

            // A character reward is named after the first character. Otherwise itemList[0] is
            // checked by type in order, and an unknown type gets the fallback label. The amount
            // always comes from mailWarehouses[0].targetNum.
            if (mailList[i].characterList.Count > 0)
            {
                mailGetName = mailList[i].characterList[0].name;
                mailGetValue = mailList[i].m_PMail.mailWarehouses[0].targetNum + "";
            }
            else
            {
                if (mailList[i].itemList[0] is MoneyData)
                {
                    mailGetName = LocalizationManager.GetInstance().GetString("${UI_EQU_37}"); ;
                }
                else if (mailList[i].itemList[0] is GemData)
                {
                    mailGetName = LocalizationManager.GetInstance().GetString("${UI_SHOP_1}"); ;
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

            // Template child 0 takes the name and child 1 the amount. After reparenting, the scale
            // is reset because assigning parent keeps the world transform.
            GameObject mialGetInfo = ResourcesLoad.CloneAsset(mailGetInfoTemp);
            mialGetInfo.SetActive(true);
            mialGetInfo.transform.GetChild(0).GetComponent<Text>().text = mailGetName;
            mialGetInfo.transform.GetChild(1).GetComponent<Text>().text = mailGetValue;
            mialGetInfo.transform.parent = mailGetInfoParent;
            mialGetInfo.transform.localScale = Vector3.one;
        }
    }
}
