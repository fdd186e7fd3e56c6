/*
 * Adds a "NEW" badge at an icon's upper left, with a flash effect prefab as its child, and keeps
 * the badge drawn in front. OnView stores its RectTransform, and OnUpdate moves it to the last
 * sibling again. OnView must run before OnUpdate, because OnUpdate uses that stored reference.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

/// <summary>
/// 获取装备左上角添加“NEW”标志
/// </summary>
public class LegendSubNewIcon : LegendBaseIcon
{
    private RectTransform m_NewRT;
    public LegendSubNewIcon()
    {

    }

    public override void OnView()
    {
        Image imgNew = GetImage("New", true);
        imgNew.rectTransform.sizeDelta = new Vector2(35, 39);
        imgNew.rectTransform.anchoredPosition = new Vector2(-41,37);
        imgNew.rectTransform.SetAsLastSibling();
        m_NewRT = imgNew.rectTransform;
        IconHelper.SetImage(imgNew, "icon_new");

        //创建光效
        if (imgNew.transform.childCount == 0)
        {
            // The effect is created only while the badge has no children, so repeated OnView calls
            // do not add a second flash.
            GameObject eff = Util3D.CreatePrefabGameObject("UI/IconNewFlash", string.Empty);
            eff.transform.SetParent(imgNew.transform);
            eff.transform.localScale = Vector3.one;
            eff.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-12, 6);
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Moving the badge last on every update keeps it above any siblings added after OnView.
        m_NewRT.SetAsLastSibling();
    }

    public override void OnDestroy()
    {
         Image imgNew = GetImage("New", true);
         UnityEngine.GameObject.DestroyImmediate(imgNew.gameObject);
    }
}
