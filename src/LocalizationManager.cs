/*
 * Turns localization tokens of the form ${id} into text from the currently loaded language table
 * and fills in numeric and string placeholders. A lazily created singleton picks Chinese, Japanese
 * or English from the system language. LoadTable or LoadCustomTable then fills LanguageReader with
 * that language's file. Every GetString overload funnels into the int[]/string[] version, which
 * looks the id up through GetLanguageTable and substitutes the @_NUMn and @_STRn markers.
 */
using System;
using UnityEngine;
using legend.battle.logic;
using g.txt;

public class LocalizationManager
{
  	public const string LAN_CHINENSE = "Chinese";
  	public const string LAN_ENGLISH = "English";
  	public const string LAN_JANANESE = "Japanese";
  	private static LocalizationManager instance;
  	
  	private string m_Language;

  	public static LocalizationManager GetInstance ()
  	{
	  	// The language comes from Application.systemLanguage only when the instance is first
	  	// created; any later change needs SetLanguage.
	  	if (instance == null) {
		  		instance = new LocalizationManager ();
		  		instance.SetLanguage(Application.systemLanguage);
	  	}
	  	return instance;
  	}

  	public string currentLanguage {
	  	get {
		  		return m_Language;
	  	}
  	}

    //这里判断是否是开放语言系统
  	public void SetLanguage (SystemLanguage lan)
  	{
	  	// Only Chinese and ChineseSimplified map to Chinese, and every other value,
	  	// ChineseTraditional included, falls to English. Changing the language does not reload the
	  	// table; LoadTable must be called again.
	  	switch (lan) {
	  	case SystemLanguage.Chinese:
	  	case SystemLanguage.ChineseSimplified:
		  		m_Language = LAN_CHINENSE;
		  		break;
	  	case SystemLanguage.Japanese:
		  		m_Language = LAN_JANANESE;
		  		break;
	  	default:
		  		m_Language = LAN_ENGLISH;
		  		break;
	  	}
  	}

  	public string GetString(string key)
  	{
        // Numbers that are not supplied are passed as 0 and strings as empty. A table entry that
        // uses @_NUM1 but receives one number shows 0 there, and an unfilled @_STR0 becomes empty.
        return GetString( key , 0 ,0 , 0 , 0, string.Empty , string.Empty , string.Empty , string.Empty , string.Empty , string.Empty);
  	}

    //取得占位符的本地化字符串
  	public string GetString(string key, int num)
  	{
        return GetString(key, num, 0, 0, 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
  	}

  	public string GetString(string key, string str)
  	{
        return GetString(key, 0, 0, 0, 0, str, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

  	public string GetString(string key, string str , int num, int num1)
  	{
        return GetString(key, num, num1, 0, 0, str, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
  	}

  	public string GetString(string key, string str, string str2)
  	{
        return GetString(key, 0, 0, 0, 0, str, str2, string.Empty, string.Empty, string.Empty, string.Empty);
  	}

    public string GetString(string key, string str, string str2, string str3)
    {
        return GetString(key, 0, 0, 0, 0, str, str2, str3, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, string str, string str2, string str3, string str4)
    {
        return GetString(key, 0, 0, 0, 0, str , str2 , str3 , str4, string.Empty, string.Empty);
    }

    public string GetString(string key, string str, string str2, string str3, string str4, string str5, string str6)
    {
        return GetString(key, 0, 0, 0, 0, str, str2, str3, str4, str5, str6);
    }

    public string GetString(string key, int num, int num1)
    {
        return GetString(key, num, num1, 0, 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, int num1, int num2)
    {
        return GetString(key, num, num1, num2, 0, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, int num1, int num2 , int num3)
    {
        return GetString(key, num, num1, num2, num3 , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, string str1)
    {
        return GetString(key, num, 0, 0, 0, str1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, int num1, string str1)
    {
        return GetString(key, num, num1, 0, 0, str1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, int num, string str0, string str1)
    {
        return GetString(key, num, 0, 0, 0, str0, str1, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    public string GetString(string key, string[] str)
    {
        // The one-element int array holds 0, so only @_NUM0 is replaced, with 0, while strings are
        // replaced for as many entries as the array holds.
        int[] num = new int[1];
        return GetString(key, num, str);
    }
      

    //取得占位符的本地化字符串
  	public string GetString (string key, int num, int num1 , int num2 , int num3 , string str, string str1, string str2, string str3, string str4, string str5)
  	{
        int[] nums = { num, num1, num2, num3 };
        string[] strs = { str, str1, str2, str3, str4, str5 };

        return GetString( key , nums , strs );
  	}

    //取得占位符的本地化字符串
    public string GetString(string key , int[] num , string[] str )
    {
        string strvaluekey = string.Empty;
        string replacekey = string.Empty;
        string keyStr = string.Empty;
        // A null key is returned as null.
        if (key == null)
        {
            return key;
        }
        int keyIndex = key.IndexOf('$');
        int idIndex = key.IndexOf('{');
        int endIndex = key.IndexOf('}');
        // Text lacking any of '$', '{' or '}' is returned untouched, literal /n sequences
        // included, because the newline replacement at the end is skipped.
        if (keyIndex == -1 || idIndex == -1 || endIndex == -1)
        {
            return key;
        }
        // Only the first '$', '{' and '}' are used, so one token per string is resolved. '}' must
        // come after both '$' and '{', or the Substring length turns negative and throws. Example:
        // "Lv ${UI_LV}" gives replacekey "${UI_LV}" and keyStr "UI_LV".
        replacekey = key.Substring(keyIndex, (endIndex - keyIndex + 1));
        keyStr = key.Substring(idIndex + 1, (endIndex - idIndex - 1));
        // If '{' does not directly follow '$', nothing is looked up and the key passes through
        // with only /n replaced.
        if ((keyIndex + 1) == idIndex)
        {
            TXTFactory.TXTbaselanguage language;
            language = GetLanguageTable(currentLanguage, keyStr);
            if (language != null)
            {
                strvaluekey = language.value;
            }
            else
            {
                // A missing id returns the whole key unchanged, token included, and the UI
                // components then show that token.
                return key;
            }
            //这里替换数字
            for (int i = 0; i < num.Length; ++i)
            {
                // Example: a table value "Gain @_NUM0 gold" with num[0] = 5 becomes "Gain 5 gold".
                strvaluekey = strvaluekey.Replace("@_NUM" + i, num[i].ToString());
            }
            //这里替换字符串变量
            for (int i = 0; i < str.Length; ++i)
            {
                strvaluekey = strvaluekey.Replace("@_STR" + i, str[i]);
            }
            // Every occurrence of this same token in the key is replaced, and the text around it
            // is kept.
            key = key.Replace(replacekey, strvaluekey);
        }
        // The two characters '/' and 'n' become a real newline.
        return key.Replace("/n", "\n");
    }


    //加载asset路径下的语言包
  	public void LoadTable(string path)
  	{
	    // Clearing first means the reader holds one language at a time, which the lookup methods
	    // rely on because they ignore their language argument.
	    LanguageReader.GetInstance().Clear();

        switch (currentLanguage)
        {
        case LAN_CHINENSE:
        // The default case shares the Chinese branch, so any value other than Japanese or English
        // loads the Chinese file.
        default:
            TXTFactory.Load(path + "/Config/language_cn.xtxt", (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_cn());
            break;
        case LAN_JANANESE:
            TXTFactory.Load(path + "/Config/language_jp.xtxt", (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_jp());
            break;
        case LAN_ENGLISH:
            TXTFactory.Load(path + "/Config/language_en.xtxt", (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_en());
            break;
        }
  	}

    //加载自定义路径的语言文件
    public void LoadCustomTable(string fullpath)
    {
        // Uses the same language-to-parser choice as LoadTable, but fullpath is taken as given
        // with no Config file name appended.
        LanguageReader.GetInstance().Clear();

        switch (currentLanguage)
        {
            case LAN_CHINENSE:
            default:
                TXTFactory.Load(fullpath, (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_cn());
                break;
            case LAN_JANANESE:
                TXTFactory.Load(fullpath, (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_jp());
                break;
            case LAN_ENGLISH:
                TXTFactory.Load(fullpath, (GTXTStorage)LanguageReader.GetInstance(), new TXTFactory.TXTlanguage_en());
                break;
        }
    }

    //替换换行符
  	string ChangeLine(string str)
  	{
        // Escaped backslash-n pairs become newlines. When that yields more than one line, each
        // line, the last included, gets a trailing newline, so "a\\nb" becomes "a\nb\n".
        str = str.Replace("\\n", "\n");
        string[] changeStr = str.Split('\n');
        string newStr = string.Empty;
        if (changeStr.Length > 1)
        {
            for (int i = 0; i < changeStr.Length; i++)
            {
                newStr += changeStr[i];
                newStr += "\n";
            }
        }
        else
        {
            newStr = str;
        }
        return newStr;
  	}

    
    TXTFactory.TXTbaselanguage GetLoadingLanguageTable(string _language, string locId)
    {
        return LanguageReader.GetInstance().GetTable(locId);
    }

    TXTFactory.TXTbaselanguage GetLanguageTable(string _language, string locId)
    {
        // The language parameter is not read, and the result comes from whatever table was last
        // put into LanguageReader. GetString treats a null result as not found.
        return LanguageReader.GetInstance().GetTable(locId);
    }
}
