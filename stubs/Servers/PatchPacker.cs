// Stand-in for the resource-patch server's content: at start-up src/Data is packed into what FileUpdate,
// DownTool and Uncompress download and unpack (versions.txt, one version zip and the full zip holding
// Config/*.xtxt = two key bytes + gzip, and Formula/fml.txt = gzip + the XOR GFormula undoes).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using g.utils;

namespace Servers
{
	internal sealed class PatchPacker
	{
		internal const string Version = "0.001";

		private readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();

		internal PatchPacker(string dataDir)
		{
			byte[] zip = Zip(dataDir);
			m_Files[Version + ".zip"] = zip;
			m_Files["full.zip"] = zip;
			// Newest version first; the client reads the full size from the next-to-last line and stops at a
			// version it already has (0.000).
			string versions = Version + "=" + zip.Length + "\nfull=" + zip.Length + "\n0.000=0\n";
			m_Files["versions.txt"] = Encoding.UTF8.GetBytes(versions);
		}

		internal byte[] Get(string name)
		{
			byte[] b;
			return m_Files.TryGetValue(name, out b) ? b : null;
		}

		private static byte[] Zip(string dataDir)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					string config = dataDir == null ? null : Path.Combine(dataDir, "Config");
					if (Directory.Exists(config))
					{
						foreach (string f in Directory.GetFiles(config))
						{
							Add(zip, "Config/" + Path.GetFileNameWithoutExtension(f) + ".xtxt", Xtxt(File.ReadAllBytes(f)));
						}
					}
					string formula = dataDir == null ? null : Path.Combine(dataDir, "Formula");
					if (Directory.Exists(formula))
					{
						foreach (string f in Directory.GetFiles(formula))
						{
							if (Path.GetFileNameWithoutExtension(f) == "fml")
							{
								Add(zip, "Formula/fml.txt", Fml(File.ReadAllBytes(f)));
							}
						}
					}
				}
				return ms.ToArray();
			}
		}

		private static void Add(ZipArchive zip, string name, byte[] content)
		{
			using (Stream s = zip.CreateEntry(name).Open())
			{
				s.Write(content, 0, content.Length);
			}
		}

		/// <summary>A config table as GTXTStorage.ReadTXT reads it: two key bytes, then gzip whose first and last four bytes are XORed with them.</summary>
		internal static byte[] Xtxt(byte[] text)
		{
			const sbyte keyHead = 0x15;
			const sbyte keyTail = 0x2a;
			byte[] gz = GCompressUtil.Compress(text);
			XorInt(gz, 0, keyHead);
			XorInt(gz, gz.Length - 4, keyTail);
			byte[] result = new byte[gz.Length + 2];
			result[0] = (byte)keyHead;
			result[1] = (byte)keyTail;
			Array.Copy(gz, 0, result, 2, gz.Length);
			return result;
		}

		private static void XorInt(byte[] b, int at, int key)
		{
			int v = (b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]) ^ key;
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		/// <summary>The formula script as GFormula.initialize reads it: gzip, then the first Length/100 bytes XORed with Length, Length+1, ...</summary>
		internal static byte[] Fml(byte[] lua)
		{
			byte[] c = GCompressUtil.Compress(lua);
			int key = c.Length;
			for (int i = 0; i < c.Length / 100; i++)
			{
				c[i] = (byte)(c[i] ^ key);
				key += 1;
			}
			return c;
		}
	}
}
