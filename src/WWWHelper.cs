using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes GET requests with extra headers and reads their response headers, for C# and script code.
/// </summary>
public class WWWHelper
{
	/// <summary>
	/// headers holds names and values in turn: { name1, value1, name2, value2, ... }.
	/// </summary>
	public static WWW MakeWWW(string url, string[] headers)
	{
		Dictionary<string, string> dic = new Dictionary<string, string>();
		for (int i = 0; i + 1 < headers.Length; i += 2)
		{
			dic[headers[i]] = headers[i + 1];
		}
		return new WWW(url, null, dic);
	}

	public static bool IsResponseHeadersContainsKey(WWW www, string key)
	{
		return www.responseHeaders != null && www.responseHeaders.ContainsKey(key);
	}

	public static string GetResponseHeadersDataByKey(WWW www, string key)
	{
		string value;
		if (www.responseHeaders != null && www.responseHeaders.TryGetValue(key, out value))
			return value;
		return null;
	}
}
