/*
 * Runs Lua through the engine in two ways: a sign-in script that calls back into a C# listener
 * with a table, and packed formulas that GFormula loads and evaluates. Both tests write their
 * input to a new temp path and delete it in finally, so no two runs share files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using g.formula;
using Servers;
using UnityEngine;
using Xunit;

namespace Legend.Tests
{
	/// <summary>
	/// xUnit never runs tests of one collection in parallel, so the static Engine state is never
	/// set up by two tests at once.
	/// </summary>
	[Collection("Engine")]
	public class LuaTests
	{
		/// <summary>
		/// Passed to the script as m: the script reads GetDeviceId and hands its table to
		/// OnLoginSuccessfully, which keeps it in result for the asserts.
		/// </summary>
		class Listener : IFrLoginListener
		{
			public Dictionary<string, object> result;
			public void OnLoginSuccessfully(Dictionary<string, object> dic) { result = dic; }
			public string GetModel() { return "model"; }
			public string GetOSVer() { return "6.0"; }
			public string GetGameId() { return "1001"; }
			public string GetDeviceId() { return "dev-1"; }
			public string GetOSP() { return "android"; }
			public void OnLaunchOtherPlatform(string platformName) { }
		}

		// The sign-in flow: LoginManager (a LuaBehaviour) hands itself to the script, which calls it back with a table.
		[Fact]
		public void LoginScriptCallsBackTheLoginManager()
		{
			string root = Path.Combine(Path.GetTempPath(), "lua-" + Guid.NewGuid().ToString("N"));
			Engine.Init(Path.Combine(root, "data"), Path.Combine(root, "persistent"));
			string script = Path.Combine(root, "persistent", "uLua", "lua", "Game", "FrLogin", "FrLoginUI.lua");
			Directory.CreateDirectory(Path.GetDirectoryName(script));
			File.WriteAllText(script, "FrLoginUI = {}\nfunction FrLoginUI.LaunchLoginSystem(m, ignore)\n  m:OnLoginSuccessfully({ id = m:GetDeviceId(), serverId = 3, ignore = ignore, roles = { 'a', 'b' } })\nend\n");
			try
			{
				Listener listener = new Listener();
				FrLoginHelper.Init();
				FrLoginHelper.Launch(listener, true);
				Assert.Equal("dev-1", listener.result["id"]);
				// Equal compares these as objects, so the Lua 3 must come back as a boxed int and
				// the roles table as a List<object> holding "a" and "b".
				Assert.Equal(3, listener.result["serverId"]);
				Assert.Equal(true, listener.result["ignore"]);
				Assert.Equal(new List<object> { "a", "b" }, listener.result["roles"]);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		// Packs the formulas as the patch server ships fml.txt (gzip, then the XOR GFormula undoes) and runs them.
		[Fact]
		public void FormulasRunThroughGFormula()
		{
			string lua = "-- " + string.Join(",", Enumerable.Range(0, 80).Select(i => i * i)) + "\nfunction Atk(a, b) return a * 1.5 + b end\nfunction Half(n) return n / 2 end\nfunction Three() return 3 end\n";
			byte[] c = PatchPacker.Fml(Encoding.UTF8.GetBytes(lua));
			string path = Path.Combine(Path.GetTempPath(), "fml-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllBytes(path, c);
			try
			{
				GFormula.initialize(path);
				// Atk(10, 2) = 10 * 1.5 + 2 = 17, and Half(7) = 3.5, which runIntFormula returns
				// as 3.
				Assert.Equal(17.0, GFormula.runFormula("Atk", 10, 2));
				Assert.Equal(3.0, GFormula.runFormula("Three"));
				Assert.Equal(3, GFormula.runIntFormula("Half", 7));
				// Throws accepts only the exact Exception type, not a subclass, and the Half(4)
				// call after it shows a failed lookup leaves the loaded formulas usable.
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
