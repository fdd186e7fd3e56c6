// Stand-in servers' view of the shipped data tables (src/Data/Config/<name>, tab-separated, first row = titles),
// so the game server's player agrees with what the client loads.
using System;
using System.Collections.Generic;
using System.IO;

namespace Servers
{
	internal sealed class DataTables
	{
		private readonly string m_DataDir;

		internal DataTables(string dataDir)
		{
			m_DataDir = dataDir;
		}

		/// <summary>The data folder (Config/, Formula/).</summary>
		internal string Dir
		{
			get { return m_DataDir; }
		}

		/// <summary>Rows of Config/&lt;name&gt; (any extension), each as title -> cell; empty when the table is absent.</summary>
		internal List<Dictionary<string, string>> Rows(string name)
		{
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			string path = Find(name);
			if (path == null)
			{
				return rows;
			}
			string[] lines = File.ReadAllText(path).Replace("\r", "").Split('\n');
			string[] titles = lines[0].Split('\t');
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length == 0)
				{
					continue;
				}
				string[] cells = lines[i].Split('\t');
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < titles.Length && c < cells.Length; c++)
				{
					row[titles[c]] = cells[c];
				}
				row["#0"] = cells[0];
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>The first column (the id) of each row, as int.</summary>
		internal List<int> Ids(string name)
		{
			List<int> ids = new List<int>();
			foreach (Dictionary<string, string> row in Rows(name))
			{
				int id;
				if (int.TryParse(row["#0"], out id))
				{
					ids.Add(id);
				}
			}
			return ids;
		}

		internal string Cell(Dictionary<string, string> row, string title)
		{
			string v;
			return row.TryGetValue(title, out v) ? v : null;
		}

		/// <summary>A constant of the formula file (Formula/fml.lua: "function name() return value end").</summary>
		internal string Constant(string function)
		{
			string path = Path.Combine(m_DataDir, "Formula", "fml.lua");
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(File.ReadAllText(path), "function " + function + @"\(\) return ([^ ]+) end");
			return m.Success ? m.Groups[1].Value : null;
		}

		private string Find(string name)
		{
			string dir = Path.Combine(m_DataDir, "Config");
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string f in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name)
				{
					return f;
				}
			}
			return null;
		}
	}
}
