/*
 * Builds the FAQ screen: Esc closes it, the GM button opens a mailto link through the system URL
 * handler, and Refresh fills the FAQ content list.
 */
using Libra.Unity.UI;
using UnityEngine;

public class LogicFaq : LIBUnityUIObj<UIFaq>
{
    public LogicFaq() { }

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIFAQ");
        UIScript.onTapEsc = Finish;

        UIScript.onTapGM = () =>
        {
            string subject = "";
            string body = "";
            // System.Uri builds the link so that AbsoluteUri yields an escaped string for
            // Application.OpenURL.
            System.Uri uri = new System.Uri(string.Format("mailto:{0}?subject={1}", subject, body));
            Application.OpenURL(uri.AbsoluteUri);
        };

        UIScript.Refresh();
    }
}
