using System;
using System.Text;
using LitJson;

namespace GaldaTia
{
	/// <summary>
	/// Encodes IAP requests for the payment server and reads the fields of a store receipt that the
	/// Android plug-in hands over as base64 JSON; a missing field reads as an empty string.
	/// </summary>
	public class FrTools
	{
		public static string ConvertToBase64String(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		public static string GetOrderIdForAndroid(string base64Receipt)
		{
			return GetReceiptField(base64Receipt, "orderId");
		}

		public static string GetPayIdForAndroid(string base64Receipt)
		{
			return GetReceiptField(base64Receipt, "payId");
		}

		public static string GetReceiptsForAndroid(string base64Receipt)
		{
			return GetReceiptField(base64Receipt, "receipt");
		}

		public static string GetTokenForAndroid(string base64Receipt)
		{
			return GetReceiptField(base64Receipt, "token");
		}

		private static string GetReceiptField(string base64Receipt, string key)
		{
			try
			{
				JsonData json = JsonMapper.ToObject(Encoding.UTF8.GetString(Convert.FromBase64String(base64Receipt)));
				if (json.IsObject && json.ContainsKey(key) && json[key] != null)
				{
					return json[key].ToString();
				}
			}
			catch (Exception)
			{
			}
			return string.Empty;
		}
	}
}
