using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Legend.Tests
{
	// Runs the host (examples/Host, its own process: the game keeps its state in statics) with typed commands, as a
	// player runs it: the scripts (NewPlayer.txt, then those under examples/Host/) one after another.
	static class HostRun
	{
		public static string Run(params string[] scripts)
		{
			return RunIn(null, scripts);
		}

		/// <summary>The host with its run folder given (kept across runs), or a new one for null.</summary>
		public static string RunIn(string runDir, params string[] scripts)
		{
			string script = string.Concat(scripts.Select(s => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, s)))) + "quit\n";
			ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + typeof(Program).Assembly.Location + "\"" + (runDir == null ? "" : " \"" + runDir + "\""));
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.UseShellExecute = false;
			StringBuilder output = new StringBuilder();
			using (Process host = Process.Start(start))
			{
				host.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
				host.BeginOutputReadLine();
				host.StandardInput.Write(script);
				host.StandardInput.Close();
				if (!host.WaitForExit(3600000))
				{
					host.Kill(true);
				}
				host.WaitForExit();
			}
			lock (output) return output.ToString().Replace("\r", "");
		}

		/// <summary>Each step is found in the log after the one before it.</summary>
		public static void InOrder(string log, params string[] steps)
		{
			int at = 0;
			foreach (string step in steps)
			{
				int found = log.IndexOf(step, at);
				Assert.True(found >= 0, "missing after " + at + ": " + step + "\n" + log.Substring(Math.Max(0, log.Length - 3000)));
				at = found + step.Length;
			}
		}
	}
}
