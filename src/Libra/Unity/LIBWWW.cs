/*
 * Runs WWW requests as coroutines on one hidden component and hands each finished request to
 * caller callbacks, wrapped in LIBWWW. The static constructor runs once before first use and
 * creates a GameObject named "WWW" that carries a WWWProcess. Every MakeWWW overload funnels into
 * the five-argument one, which starts StartWWW on that component. Callbacks fire in this order:
 * readyToConnect before the request, then either callBack or errorCallBack, then conenctFinish.
 */
using LitJson;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
	public class LIBWWW
	{
		private static WWWProcess k_WWWScript;
		private WWW m_WWW;
		private LIBWWW(WWW www)
		{
			m_WWW = www;
		}

		public static void MakeWWW(string url, UnityAction<LIBWWW> callBack, UnityAction errorCallBack, UnityAction readyToConnect, UnityAction conenctFinish)
		{
			k_WWWScript.StartCoroutine(StartWWW(url, callBack, errorCallBack, readyToConnect, conenctFinish));
		}
		public static void MakeWWW(string url, UnityAction<LIBWWW> callBack, UnityAction errorCallBack)
		{
			MakeWWW(url, callBack, errorCallBack, null, null);
		}
		public static void MakeWWW(string url, UnityAction<LIBWWW> callBack)
		{
			MakeWWW(url, callBack, null);
		}
		public static void MakeWWW(string url, UnityAction<LIBWWW> callBack, UnityAction readyToConnect, UnityAction conenctFinish)
		{
			MakeWWW(url, callBack, null, readyToConnect, conenctFinish);
		}

		static LIBWWW()
		{
			var sObj = new GameObject();
			sObj.name = "WWW";
			k_WWWScript = sObj.AddComponent<WWWProcess>();
		}

		private static IEnumerator StartWWW(string url, UnityAction<LIBWWW> callBack, UnityAction errorCallBack, UnityAction readyToConnect, UnityAction conenctFinish)
		{
			if (readyToConnect != null)
				readyToConnect();
			WWW www = new WWW(url);
			// Yielding the WWW suspends the coroutine until the download finishes, so error, text
			// and bytes are complete afterwards.
			yield return www;
			// A null or empty error counts as success. Otherwise the error is logged and only
			// errorCallBack runs, and conenctFinish still follows in both cases.
			if (string.IsNullOrEmpty(www.error))
			{
				if (callBack != null)
					callBack(new LIBWWW(www));
			}
			else
			{
				Debug.LogError("WWW Error : " + www.error);
				if (errorCallBack != null)
					errorCallBack();
			}
			if (conenctFinish != null)
				conenctFinish();
		}
		public string error { get { return m_WWW.error;} }
		public string text { get { return m_WWW.text; } }
		public byte[] bytes { get { return m_WWW.bytes; } }
	}
}
