// Stand-in for the outside services as a whole: starts the game server and the HTTP hosts on 127.0.0.1 (free
// ports), packs the patch from src/Data, and installs the sign-in and server-list scripts where the client's Lua
// loads them. The host points the client at them: HttpClient.DefaultProxy = ProxyAddress, and the scripts hand
// out the game server's address.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Servers
{
	public sealed class StandInServers : IDisposable
	{
		internal readonly PatchPacker Patch;
		/// <summary>The art asset-bundle host's patch: no bundles are shipped, so its one version is an empty zip.</summary>
		internal readonly PatchPacker ArtPatch = new PatchPacker(null);
		internal readonly GameServer Game;
		internal readonly HttpServer Http;
		private readonly DataTables m_Tables;
		/// <summary>Work the stand-ins hand to the game's thread (the battle check's own run of a battle uses the game's
		/// battle logic, whose statics the client's battles share): the host runs it between frames.</summary>
		public readonly ConcurrentQueue<Action> GameThreadWork = new ConcurrentQueue<Action>();

		public int GamePort { get { return Game.Port; } }
		public int HttpPort { get { return Http.Port; } }
		/// <summary>"127.0.0.1:port" of the game server, as the server list hands it out.</summary>
		public string GameAddress { get { return "127.0.0.1:" + GamePort; } }
		/// <summary>"127.0.0.1:port" of the HTTP hosts.</summary>
		public string HttpAddress { get { return "127.0.0.1:" + HttpPort; } }
		/// <summary>The proxy the host sets as HttpClient.DefaultProxy so the client's hard-coded http:// hosts reach the HTTP stand-in.</summary>
		public Uri ProxyAddress { get { return new Uri("http://" + HttpAddress + "/"); } }
		/// <summary>Where the scripts were installed (the Lua root holding Game/...), or null.</summary>
		public string LuaRoot { get; private set; }
		public GameServer GameServer { get { return Game; } }
		public HttpServer HttpServer { get { return Http; } }

		private StandInServers(string dataDir)
		{
			m_Tables = new DataTables(dataDir);
			Patch = new PatchPacker(dataDir);
			Game = new GameServer(new PlayerState(m_Tables));
			Http = new HttpServer(this);
			Game.VerifyPort = Http.Port;
		}

		/// <summary>Listens on a free loopback port; a background thread named name hands each accepted client to serve
		/// until the listener stops.</summary>
		internal static TcpListener Listen(string name, Action<TcpClient> serve)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Thread t = new Thread(() =>
			{
				while (true)
				{
					TcpClient client;
					try
					{
						client = listener.AcceptTcpClient();
					}
					catch (Exception)
					{
						return;
					}
					serve(client);
				}
			});
			t.IsBackground = true;
			t.Name = name;
			t.Start();
			return listener;
		}

		/// <summary>
		/// Starts both servers. dataDir is the src/Data folder (Config/, Formula/); luaRoot, when given, is the
		/// folder the client's Lua loads "Game/..." scripts from (Util.DataPath + "uLua/lua/").
		/// </summary>
		public static StandInServers Start(string dataDir, string luaRoot = null)
		{
			StandInServers s = new StandInServers(dataDir);
			if (luaRoot != null)
			{
				s.InstallScripts(luaRoot, dataDir);
			}
			return s;
		}

		/// <summary>Writes the sign-in, server-list and ConstantData scripts (with this machine's addresses) and the login localization under luaRoot.</summary>
		public void InstallScripts(string luaRoot, string dataDir)
		{
			Assembly asm = typeof(StandInServers).Assembly;
			const string prefix = "StandInLua/";
			foreach (string name in asm.GetManifestResourceNames())
			{
				if (!name.StartsWith(prefix))
				{
					continue;
				}
				string text;
				using (StreamReader r = new StreamReader(asm.GetManifestResourceStream(name)))
				{
					text = r.ReadToEnd();
				}
				text = text.Replace("@GAME_ADDRESS@", GameAddress).Replace("@HTTP_ADDRESS@", HttpAddress).Replace("@ACCOUNT_ID@", "10001");
				string path = Path.Combine(luaRoot, name.Substring(prefix.Length).Replace('\\', '/'));
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, text, new UTF8Encoding(false));
			}
			// The login localization LogicLuaFramwork loads from the Lua folder (Game/login_language_*.bytes).
			// It ships with the Resources folder beside src/Data (src/Resources/Config); either is searched.
			foreach (string dir in new string[] { dataDir, Path.Combine(dataDir, "..", "Resources") })
			{
				if (!Directory.Exists(dir))
				{
					continue;
				}
				foreach (string f in Directory.GetFiles(dir, "login_language_*", SearchOption.AllDirectories))
				{
					string target = Path.Combine(luaRoot, "Game", Path.GetFileNameWithoutExtension(f) + ".bytes");
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					File.WriteAllBytes(target, PatchPacker.Xtxt(File.ReadAllBytes(f)));
				}
			}
			LuaRoot = luaRoot;
		}

		/// <summary>The store product ids of the iap table (its iap_id_* columns, iOS and Android), each once.</summary>
		internal IEnumerable<string> IapProductIds()
		{
			List<string> ids = new List<string>();
			foreach (Dictionary<string, string> row in m_Tables.Rows("iap"))
			{
				foreach (KeyValuePair<string, string> kv in row)
				{
					if (kv.Key.StartsWith("iap_id") && kv.Value.Length > 0 && !ids.Contains(kv.Value))
					{
						ids.Add(kv.Value);
					}
				}
			}
			return ids;
		}

		public void Dispose()
		{
			Http.Dispose();
			Game.Dispose();
		}
	}
}
