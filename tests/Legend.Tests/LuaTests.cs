using System;
using System.IO;
using System.Linq;
using System.Text;
using g.formula;
using g.utils;
using Xunit;

namespace Legend.Tests
{
	public class LuaTests
	{
		// Packs the formulas as the patch server ships fml.txt (gzip, then the XOR GFormula undoes) and runs them.
		[Fact]
		public void FormulasRunThroughGFormula()
		{
			string lua = "-- " + string.Join(",", Enumerable.Range(0, 80).Select(i => i * i)) + "\nfunction Atk(a, b) return a * 1.5 + b end\nfunction Half(n) return n / 2 end\nfunction Three() return 3 end\n";
			byte[] c = GCompressUtil.Compress(Encoding.UTF8.GetBytes(lua));
			int key = c.Length;
			for (int i = 0; i < c.Length / 100; i++, key++)
				c[i] = (byte)(c[i] ^ key);
			string path = Path.Combine(Path.GetTempPath(), "fml-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllBytes(path, c);
			try
			{
				GFormula.initialize(path);
				Assert.Equal(17.0, GFormula.runFormula("Atk", 10, 2));
				Assert.Equal(3.0, GFormula.runFormula("Three"));
				Assert.Equal(3, GFormula.runIntFormula("Half", 7));
				Exception e = Assert.Throws<Exception>(() => GFormula.runFormula("NoSuchFormula", 1));
				Assert.StartsWith("NoSuchFormula", e.Message);
				Assert.Equal(2.0, GFormula.runFormula("Half", 4));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
