// Stand-in for the game server (TCP on 127.0.0.1, a free port): the client's own wire format, its login and ping
// handshake (NET_ACTIVE, NET_RECONNECTED, 1001) and close message (NET_CLOSE_CODE), one reply per request code
// (Replies.Table), and the pushes the client waits for after a checked battle (8).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using g.net;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	public sealed class GameServer : IDisposable
	{
		private const short NET_RECONNECTED = -1;
		private const short NET_ACTIVE = 0;
		private const short NET_CLOSE_CODE = 1;
		private const short LOGIN = 1000;
		private const short PING = 1001;

		private readonly TcpListener m_Listener;
		private readonly List<Session> m_Sessions = new List<Session>();
		private int m_Seed = 12345;

		internal readonly PlayerState State;
		internal string VerifyHost = "127.0.0.1";
		internal int VerifyPort;

		public int Port { get; private set; }

		/// <summary>Requests answered so far, by code (for logs and tests).</summary>
		public event Action<short> RequestReceived;

		internal GameServer(PlayerState state)
		{
			State = state;
			m_Listener = StandInServers.Listen("StandIn GameServer", Accept);
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		}

		internal PServerInfo ServerInfo()
		{
			PServerInfo si = new PServerInfo();
			si.verifyResultHost = VerifyHost;
			si.verifyResultPort = VerifyPort;
			return si;
		}

		internal int NextSeed()
		{
			return Interlocked.Increment(ref m_Seed);
		}

		/// <summary>A push the server sends on its own (a friend's answer, a rolling message...), after the change it reports.</summary>
		public void ServerPush(short code, string text)
		{
			object[] slots;
			lock (State.Sync)
			{
				slots = Replies.Pushed(this, code, text);
			}
			Push(code, slots);
		}

		/// <summary>Sends a push (a reply nobody asked for) to every connected client; slot 0 = 0 is added.</summary>
		public void Push(short code, params object[] slots)
		{
			object[] all = new object[slots.Length + 1];
			all[0] = 0;
			Array.Copy(slots, 0, all, 1, slots.Length);
			Session[] sessions;
			lock (m_Sessions)
			{
				sessions = m_Sessions.ToArray();
			}
			foreach (Session s in sessions)
			{
				lock (State.Sync)
				{
					s.Send(code, all, true);
				}
			}
		}

		/// <summary>The battle server's word that a battle was checked: push 8 (result) with the player.</summary>
		internal void BattleChecked(bool victory, com.battle.check.POrdersPacker packer)
		{
			lock (State.Sync)
			{
				if (victory)
				{
					State.CountTask(PlayerState.BattleTask, 1, State.Number(State.PveLevel, "#0"));
				}
				State.DungeonBattleChecked(victory, packer);
				State.PveChecked(this, victory);
				if (victory && State.LastLevelId > 0)
				{
					Dictionary<int, PLevelPass> history = State.Player.playerFight.levelsHistory;
					PLevelPass pass;
					if (!history.TryGetValue(State.LastLevelId, out pass))
					{
						pass = new PLevelPass();
						pass.levelID = State.LastLevelId;
						pass.mission1 = false;
						pass.mission2 = false;
						pass.mission3 = false;
						pass.clearNum = 0;
						pass.quickClearNum = 0;
						history[State.LastLevelId] = pass;
					}
					pass.clearNum = (sbyte)Math.Min(127, pass.clearNum + 1);
					pass.updateTime = DateTime.UtcNow;
				}
			}
			Push(8, State.Player, Replies.Dl(this));
		}

		private void Accept(TcpClient client)
		{
			Session s = new Session(this, client);
			lock (m_Sessions)
			{
				m_Sessions.Add(s);
			}
			Thread t = new Thread(s.Run);
			t.IsBackground = true;
			t.Name = "StandIn GameServer session";
			t.Start();
		}

		private void Handle(Session s, GSocketResponse req)
		{
			short code = req.GetProtocolCode();
			if (code == PING)
			{
				s.Send(PING, new object[] { 0, req.GetLong(0), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, false);
				return;
			}
			Action<short> seen = RequestReceived;
			if (seen != null)
			{
				seen(code);
			}
			lock (State.Sync)
			{
				if (code == LOGIN)
				{
					s.Send(NET_RECONNECTED, new object[] { false, 0 }, false);
					s.Send(LOGIN, new object[] { 0 }, true);
					return;
				}
				Handler h;
				object[] slots = Replies.Table.TryGetValue(code, out h) ? h(this, req) : new object[0];
				if (slots.Length == 1 && slots[0] is Refusal)
				{
					s.Send(code, new object[] { ((Refusal)slots[0]).Code }, true);
					return;
				}
				object[] all = new object[slots.Length + 1];
				all[0] = 0;
				Array.Copy(slots, 0, all, 1, slots.Length);
				s.Send(code, all, true);
			}
		}

		/// <summary>Closes every player's connection (a lost connection), keeping the listener: the close message
		/// (NET_CLOSE_CODE, code 0), then the socket.</summary>
		public void DropConnections()
		{
			lock (m_Sessions)
			{
				foreach (Session s in m_Sessions)
				{
					s.Send(NET_CLOSE_CODE, new object[] { (sbyte)0 }, false);
					s.Close();
				}
			}
		}

		public void Dispose()
		{
			m_Listener.Stop();
			lock (m_Sessions)
			{
				foreach (Session s in m_Sessions)
				{
					s.Close();
				}
				m_Sessions.Clear();
			}
		}

		private sealed class Session
		{
			private readonly GameServer m_Server;
			private readonly TcpClient m_Client;
			private readonly NetworkStream m_Stream;
			private long m_SerialDownload;

			internal Session(GameServer server, TcpClient client)
			{
				m_Server = server;
				m_Client = client;
				m_Client.NoDelay = true;
				m_Stream = client.GetStream();
			}

			internal void Run()
			{
				try
				{
					// The key is null: the client then sends unencrypted payloads.
					Send(NET_ACTIVE, new object[] { null, 0 }, false);
					GSocketResponse req;
					while ((req = Wire.ReadRequest(m_Stream)) != null)
					{
						m_Server.Handle(this, req);
					}
				}
				catch (IOException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
				finally
				{
					lock (m_Server.m_Sessions)
					{
						m_Server.m_Sessions.Remove(this);
					}
					Close();
				}
			}

			internal void Send(short code, object[] slots, bool ordinary)
			{
				byte[] frame = Wire.Frame(ordinary ? Interlocked.Increment(ref m_SerialDownload) : 0, code, slots);
				lock (this)
				{
					try
					{
						m_Stream.Write(frame, 0, frame.Length);
					}
					catch (Exception)
					{
					}
				}
			}

			internal void Close()
			{
				m_Client.Close();
			}
		}
	}
}
