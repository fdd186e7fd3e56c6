/*
 * Picks the login localization file for the current language and loads it from the login config
 * folder, falling back to English for any language not listed. For Japanese the file is
 * login_language_jp.bytes.
 */
using UnityEngine;

/// <summary>
/// 加载本地原始本地化数据
/// </summary>
public class LoadOriginalLocUtil
{
    public static void LoadLoginLoc()
    {
        string loginLocFileName = string.Empty;
        switch (LocalizationManager.GetInstance().currentLanguage)
        {
            case "Chinese":
                loginLocFileName = "login_language_cn";
                break;
            case "Japanese":
                loginLocFileName = "login_language_jp";
                break;
            case "English":
                loginLocFileName = "login_language_en";
                break;
            default:
                loginLocFileName = "login_language_en";
                break;
        }
        loginLocFileName += ".bytes";

        // LogicLuaFramwork builds its path from this stored name, so this method must run before
        // that class is created.
        ConstantData.LoginLocFileName = loginLocFileName;

        string loginLocFullPath = ConstantData.LoginConfigPath + loginLocFileName;
        LocalizationManager.GetInstance().LoadCustomTable(loginLocFullPath);
    }
}
