/*
 * Builds a vertical list of arena rule items. SetChildren clones the template under this transform
 * once per string array and passes each clone its strings. It then stacks every child top-down and
 * resizes this transform's height to fit.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaRuleLayout : MonoBehaviour
{
    public float spacing;
    public float topPadding;
    public float bottomPadding;
    public GameObject ruleItemTempelate;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void SetChildren(List<string[]> strList)
    {
        for (int i = 0; i < strList.Count; i++)
        {
            GameObject ruleItemObj = Object.Instantiate(ruleItemTempelate) as GameObject;
            ruleItemObj.transform.parent = transform;
            ruleItemObj.transform.localScale = Vector3.one;
            ruleItemObj.SetActive(true);
            ruleItemObj.GetComponent<ComArenaRuleItem>().SetData(strList[i]);
        }
        SetItemListHeight();
    }
    void SetItemListHeight()
    {
        float height = 0;
        height += topPadding;
        // Example: topPadding 10, two 40-high children, spacing 5, bottomPadding 10 puts them at y
        // -30 and -75 and makes the height 105.
        for (int i = 0; i < transform.childCount; i++)
        {
            (transform.GetChild(i) as RectTransform).anchoredPosition =
                new Vector2(-5, -height - (transform.GetChild(i) as RectTransform).sizeDelta.y / 2);
            height += (transform.GetChild(i) as RectTransform).sizeDelta.y;
            if (i != transform.childCount - 1)
            {
                height += spacing;
            }
        }
        height += bottomPadding;
        (transform as RectTransform).sizeDelta = new Vector2((transform as RectTransform).sizeDelta.x, height);
    }
}
