/*
 * Three helpers return an MD5 digest as 32 lowercase hex characters. Two of them hash the UTF-8
 * bytes of a string, and the third hashes the contents of a file.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Libra.Unity
{
	public class MD5Utils
	{
		public static string HashToMD5Hex(string sourceStr)
		{
			byte[] bKey = Encoding.UTF8.GetBytes(sourceStr);
			using (var md5 = new MD5CryptoServiceProvider())
			{
				byte[] array = md5.ComputeHash(bKey);
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < array.Length; i++)
				{
					// "x2" writes each byte as two lowercase hex digits, so byte 0x0A becomes 0a
					// and the 16 digest bytes give 32 characters.
					sb.Append(array[i].ToString("x2"));
				}
				return sb.ToString();
			}
		}

		public static String MD5(String source)
		{
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] bytes = Encoding.UTF8.GetBytes(source);
			byte[] fromData = md5.ComputeHash(bytes, 0, bytes.Length);
			md5.Clear();

			string destString = string.Empty;
			for (int i = 0; i < fromData.Length; i++)
			{
				// Convert.ToString with base 16 drops leading zeros, so PadLeft restores them,
				// turning byte 10 from a into 0a.
				destString += Convert.ToString(fromData[i], 16).PadLeft(2, '0');
			}
			destString = destString.PadLeft(32, '0');
			return destString;
		}

		public static String MD5file(String file)
		{
			try
			{
				// FileMode.Open requires the file to exist.
				System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Open);
				MD5 md5 = new MD5CryptoServiceProvider();
				byte[] array = md5.ComputeHash(fs);
				fs.Close();
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < array.Length; i++)
				{
					sb.Append(array[i].ToString("x2"));
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing file, is rethrown as a plain Exception that
				// carries only the original message.
				throw new Exception("md5file() fail, error:" + ex.Message);
			}
		}
	}
}
