using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Xunit;

namespace Legend.Tests
{
	[Collection("Engine")]
	public class StartTests
	{
		// Runs the host (examples/Host, its own process: the game keeps its state in statics) with typed commands:
		// review flag, patch download, sign-in, terms (tick and Start), server choice, TCP login and 1012 player
		// data; a new account has no name, so the game asks for one.
		[Fact]
		public void NewPlayerReachesTheNameScreen()
		{
			string script = "seconds 10\ntoggle m_Tick\nclick m_BtnStart\n" + string.Concat(Enumerable.Repeat("seconds 2\nscreen\n", 20)) + "quit\n";
			ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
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
				if (!host.WaitForExit(180000))
				{
					host.Kill(true);
				}
				host.WaitForExit();
			}
			string log;
			lock (output) log = output.ToString();
			int data = log.IndexOf("receive response 1012");
			int name = log.IndexOf("UIRoot/UIs/UICreatName/m_IFName ");
			Assert.True(data >= 0 && name > data, log.Substring(Math.Max(0, log.Length - 3000)));
			Assert.Contains(log.Substring(data, name - data).Split('\n'), line => line.TrimEnd() == "playername :");
		}
	}
}
