/*
 * Checks the game data against the client source. Every config table that GameApp.cs or
 * LocalizationManager.cs loads must parse through the TXTFactory.Load overload its call names, and
 * must give rows that match the plain text cell by cell. Together those tables must cover every
 * .txt file in Config. Every formula name found in the source must be a function in fml.lua.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using g.txt;
using KeraLua;
using Servers;
using Xunit;

namespace Legend.Tests
{
	public class DataTests
	{
		/// <summary>
		/// Keeps the list that the loader passes to TxtComplete; it stays null if that is never
		/// called, and CheckRows then throws.
		/// </summary>
		class Rows : GTXTStorage
		{
			public List<GTXT> list;
			public override void TxtComplete(List<GTXT> dataList) { list = dataList; }
		}

		/// <summary>Repository folder holding src/Legend.csproj, found upwards from the test binaries.</summary>
		internal static string Root()
		{
			string dir = AppContext.BaseDirectory;
			// With no such ancestor, the walk reaches the filesystem root, GetDirectoryName gives
			// null and Path.Combine throws.
			while (!File.Exists(Path.Combine(dir, "src", "Legend.csproj")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}

		/// <summary>
		/// Group 1 is the table name, 2 the class whose GetInstance is passed (an optional
		/// (GTXTStorage) cast is allowed) and 3 the TXTFactory nested type; a load call written any
		/// other way is not found.
		/// </summary>
		static readonly Regex LoadCall = new Regex(@"TXTFactory\.Load\(\w+ \+ ""/Config/(\w+)\.xtxt"", \(?(?:GTXTStorage\)\s*)?(\w+)\.GetInstance\(\), new TXTFactory\.(\w+)\(\)\)");

		/// <summary>Packs a shipped table into a temp Config folder and reads it with the client's own Load overload.</summary>
		static void Load(string dir, string plain, string name, GTXTStorage storage, string type)
		{
			string path = Path.Combine(dir, name + ".xtxt");
			File.WriteAllBytes(path, PatchPacker.Xtxt(File.ReadAllBytes(plain)));
			// An unknown type name gives null here, and GetMethod then throws
			// ArgumentNullException before the assert, which catches only a known type that lacks
			// a matching overload.
			Type t = typeof(TXTFactory).GetNestedType(type);
			MethodInfo load = typeof(TXTFactory).GetMethod("Load", new[] { typeof(string), typeof(GTXTStorage), t });
			Assert.True(load != null, "no TXTFactory.Load for " + type);
			load.Invoke(null, new object[] { path, storage, Activator.CreateInstance(t) });
		}

		static void CheckRows(string plain, List<GTXT> rows)
		{
			// Blank lines are dropped, and the first line holds property names, so row r of the
			// list is compared with line r+1.
			string[] lines = File.ReadAllText(plain).Split('\n').Where(l => l.Length > 0).ToArray();
			string[] head = lines[0].Split('\t');
			Assert.Equal(lines.Length - 1, rows.Count);
			for (int r = 0; r < rows.Count; r++)
			{
				string[] cells = lines[r + 1].Split('\t');
				Assert.True(cells.Length == head.Length, plain + " row " + (r + 1));
				for (int c = 0; c < head.Length; c++)
				{
					PropertyInfo p = rows[r].GetType().GetProperty(head[c]);
					if (p == null)
						continue;
					// Bools accept 1, true or TRUE; a blank cell of another non-string type counts
					// as 0 (" " in an int column gives 0), and any other cell converts untrimmed.
					object want = cells[c];
					if (p.PropertyType == typeof(bool))
						want = cells[c] == "1" || cells[c] == "true" || cells[c] == "TRUE";
					else if (p.PropertyType != typeof(string))
						want = Convert.ChangeType(cells[c].Trim() == "" ? "0" : cells[c], p.PropertyType);
					Assert.True(want.Equals(p.GetValue(rows[r])), plain + " row " + (r + 1) + " column " + head[c]);
				}
			}
		}

		[Fact]
		public void EveryShippedTableLoadsThroughItsOverloadAndReader()
		{
			string root = Root();
			string src = File.ReadAllText(Path.Combine(root, "src", "GameApp.cs")) + File.ReadAllText(Path.Combine(root, "src", "LocalizationManager.cs"));
			string config = Path.Combine(root, "src", "Data", "Config");
			// A fresh folder for each run, removed in finally even when an assert fails.
			string dir = Path.Combine(Path.GetTempPath(), "legend-data-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			var loaded = new HashSet<string>();
			try
			{
				foreach (Match m in LoadCall.Matches(src))
				{
					string name = m.Groups[1].Value, type = m.Groups[3].Value;
					string plain = Path.Combine(config, name + ".txt");
					Assert.True(File.Exists(plain), "missing table " + name);
					var rows = new Rows();
					Load(dir, plain, name, rows, type);
					CheckRows(plain, rows.list);
					// the table's Reader, while it is in the build (a few wait on battle types)
					Type reader = typeof(TXTFactory).Assembly.GetTypes().FirstOrDefault(t => t.Name == m.Groups[2].Value);
					if (reader != null)
					{
						// a fresh one: the game's own instances are filled once, by GameApp.InitConfig
						object instance = Activator.CreateInstance(reader, true);
						Load(dir, plain, name, (GTXTStorage)instance, type);
					}
					loaded.Add(name);
				}
				foreach (string login in Directory.GetFiles(Path.Combine(root, "src", "Resources", "Config"), "login_language_*.txt"))
				{
					var rows = new Rows();
					// The two characters before .txt pick the type: login_language_en.txt gives
					// TXTlogin_language_en.
					Load(dir, login, Path.GetFileNameWithoutExtension(login), rows, "TXTlogin_language_" + login.Substring(login.Length - 6, 2));
					CheckRows(login, rows.list);
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
			Assert.True(loaded.Count > 90);
			// The loaded names must equal the Config .txt files exactly, so a table with no load
			// call fails here.
			Assert.Equal(loaded.OrderBy(n => n), Directory.GetFiles(config, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
		}

		[Fact]
		public void EveryFormulaTheClientCallsIsInTheFormulaFile()
		{
			string root = Root();
			var names = new HashSet<string>();
			foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
			{
				string code = File.ReadAllText(file);
				// Names come from Frm_ fields set to a literal, from runFormula or runIntFormula
				// calls whose first argument is a literal, and from formulaName or formulaID
				// assignments.
				foreach (Match m in Regex.Matches(code, @"\bFrm_\w+\s*=\s*""(\w+)"""))
					names.Add(m.Groups[1].Value);
				foreach (Match m in Regex.Matches(code, @"run(?:Int)?Formula\s*\(\s*""(\w+)"""))
					names.Add(m.Groups[1].Value);
				foreach (Match m in Regex.Matches(code, @"\bformula(?:Name|ID)\s*=\s*""(\w+)"""))
					names.Add(m.Groups[1].Value);
			}
			Assert.True(names.Count > 120);
			using (var lua = new Lua())
			{
				// DoFile returns true when the script fails to load or run.
				Assert.False(lua.DoFile(Path.Combine(root, "src", "Data", "Formula", "fml.lua")), "fml.lua does not run");
				foreach (string name in names)
				{
					// GetGlobal pushes the value and returns its type; Pop brings the stack back
					// to empty for the next name.
					Assert.True(lua.GetGlobal(name) == LuaType.Function, name + " missing from fml.lua");
					lua.Pop(1);
				}
				// a battle formula gives a sensible number: stronger attack, more damage
				lua.GetGlobal("base_damage"); lua.PushInteger(200); lua.PushInteger(50); lua.Call(2, 1);
				long strong = lua.ToInteger(-1); lua.Pop(1);
				lua.GetGlobal("base_damage"); lua.PushInteger(50); lua.PushInteger(50); lua.Call(2, 1);
				Assert.True(strong > lua.ToInteger(-1));
			}
		}
	}
}
