using System;
using System.IO;
using System.Text;
using g.utils;

namespace Legend.Tests
{
	/// <summary>Packs the plain data files the way the client unpacks them (GTXTStorage.ReadTXT).</summary>
	static class DataPacking
	{
		/// <summary>Repository folder holding src/Legend.csproj, found upwards from the test binaries.</summary>
		public static string Root()
		{
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "src", "Legend.csproj")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}

		/// <summary>.xtxt: two key bytes, then gzip with its first and last big-endian ints XOR-ed by the sign-extended keys.</summary>
		public static byte[] Xtxt(string text, byte head, byte tail)
		{
			byte[] gz = GCompressUtil.Compress(Encoding.UTF8.GetBytes(text));
			Mask(gz, 0, (sbyte)head);
			Mask(gz, gz.Length - 4, (sbyte)tail);
			byte[] file = new byte[gz.Length + 2];
			file[0] = head;
			file[1] = tail;
			Array.Copy(gz, 0, file, 2, gz.Length);
			return file;
		}

		static void Mask(byte[] b, int at, int key)
		{
			int v = ((b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]) ^ key;
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}
	}
}
