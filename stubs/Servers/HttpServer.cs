// Stand-in for the client's HTTP hosts (one HTTP/1.1 server on 127.0.0.1, a free port): the review flag, the
// resource-patch host (versions.txt and the zip, with Range), the IAP server (TellarenCharge: products from the
// data, nothing ever paid), the battle-check server (codes 2933/2936), the active message (the player's device), the
// role-info sink, the data-transfer password, and the chat server (HttpServer.Chat.cs). Requests come in absolute
// form through the proxy setting or in origin form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using g.utils;
using g.net;

namespace Servers
{
	public sealed partial class HttpServer : IDisposable
	{
		private readonly TcpListener m_Listener;
		private readonly StandInServers m_Owner;
		private string m_Device;

		public int Port { get; private set; }

		/// <summary>Paths requested so far (for logs and tests).</summary>
		public event Action<string> RequestReceived;

		internal HttpServer(StandInServers owner)
		{
			m_Owner = owner;
			m_Listener = StandInServers.Listen("StandIn HttpServer", client => ThreadPool.QueueUserWorkItem(delegate { Serve(client); }));
			Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		}

		private sealed class Request
		{
			internal string Method;
			internal string Host;
			internal string Path;
			internal string Query = string.Empty;
			internal Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			internal byte[] Body = new byte[0];
		}

		private sealed class Reply
		{
			internal int Status = 200;
			internal byte[] Body = new byte[0];
			internal string ContentType = "text/plain; charset=utf-8";
			internal Dictionary<string, string> Headers = new Dictionary<string, string>();

			internal static Reply Text(string s)
			{
				Reply r = new Reply();
				r.Body = Encoding.UTF8.GetBytes(s);
				return r;
			}
		}

		private void Serve(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					Request req = ReadRequest(stream);
					if (req == null)
					{
						return;
					}
					Action<string> seen = RequestReceived;
					if (seen != null)
					{
						seen(req.Path);
					}
					Reply reply;
					try
					{
						reply = Route(req);
					}
					catch (Exception e)
					{
						reply = Reply.Text(e.Message);
						reply.Status = 500;
					}
					Write(stream, req, reply);
				}
			}
			catch (IOException)
			{
			}
			catch (SocketException)
			{
			}
		}

		private Reply Route(Request req)
		{
			string path = req.Path;
			if (path.EndsWith("/review.txt"))
			{
				// Anything but ConstantData.VERSION: the client then picks the official server.
				return Reply.Text("official");
			}
			if (path.StartsWith("/assets/") || path.StartsWith("/game_assets/"))
			{
				PatchPacker patch = path.StartsWith("/assets/") ? m_Owner.Patch : m_Owner.ArtPatch;
				byte[] file = patch.Get(path.Substring(path.LastIndexOf('/') + 1));
				if (file == null)
				{
					Reply nf = Reply.Text("not found");
					nf.Status = 404;
					return nf;
				}
				Reply r = new Reply();
				r.Body = file;
				r.ContentType = "application/octet-stream";
				return r;
			}
			if (path.StartsWith("/TellarenCharge/"))
			{
				return Iap(path.Substring("/TellarenCharge/".Length), req.Query);
			}
			if (path.StartsWith("/ChatSrv/"))
			{
				return Chat(req);
			}
			if (path.StartsWith("/battle"))
			{
				return Battle(req);
			}
			if (path.StartsWith("/account/initPassword"))
			{
				// The password of the player signed in on this device; refused for another device (901) or empty (902).
				System.Collections.Specialized.NameValueCollection asked = System.Web.HttpUtility.ParseQueryString(req.Query);
				string code = asked["deviceId"] != m_Device ? "901" : string.IsNullOrEmpty(asked["pwd"]) ? "902" : "0";
				if (code == "0")
				{
					m_Owner.Game.State.Password = asked["pwd"];
				}
				return Reply.Text("[{\"code\":\"" + code + "\"}]");
			}
			// The active message (deviceType=...) names the player's device; the role-info upload: a sink.
			if (req.Query.StartsWith("deviceType="))
			{
				m_Device = System.Web.HttpUtility.ParseQueryString(req.Query)["deviceId"];
			}
			return Reply.Text("ok");
		}

		/// <summary>The IAP server: the products of the iap table, all switched on; an order is opened for the product asked,
		/// which the store then refuses to pay; no order is ever paid.</summary>
		private Reply Iap(string action, string query)
		{
			if (action.StartsWith("FrCreateOrder"))
			{
				string param = Uri.UnescapeDataString(query.Substring(query.IndexOf("param=") + "param=".Length));
				LitJson.JsonData asked = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(Convert.FromBase64String(param)));
				string iapId = asked["iapId"].ToString();
				return Reply.Text("[{\"code\":0},{\"orderId\":\"order-" + iapId + "\",\"productId\":\"" + iapId + "\",\"iapId\":\"" + iapId + "\",\"platformInfo\":\"\"}]");
			}
			if (action.StartsWith("FrGetIapInfo"))
			{
				StringBuilder sb = new StringBuilder("[{\"code\":0},{\"infoList\":[");
				bool first = true;
				foreach (string id in m_Owner.IapProductIds())
				{
					sb.Append(first ? "" : ",").Append("{\"iapId\":\"").Append(id).Append("\",\"switchOn\":true}");
					first = false;
				}
				sb.Append("]}]");
				return Reply.Text(sb.ToString());
			}
			if (action.StartsWith("FrPurchaseFail"))
			{
				return Reply.Text("[{\"code\":0}]");
			}
			// FrSingleGet, FrReceiptVerify: refused (not paid).
			return Reply.Text("[{\"code\":1}]");
		}

		/// <summary>
		/// The battle-check server (GDefaultHttpCoder layout): 2933 carries the client's orders (POrdersPacker); the
		/// reply is a POverInfo: a tournament battle's own result and result string (the battle played out here), a
		/// report's replay, or the client's result accepted; the game server pushes the battle result.
		/// 2936 is an error log.
		/// </summary>
		private Reply Battle(Request req)
		{
			byte[] data = req.Body;
			string compress;
			if (req.Headers.TryGetValue("Compress", out compress) && compress.Equals("true", StringComparison.OrdinalIgnoreCase))
			{
				data = GCompressUtil.DecompressBytes(data);
			}
			GByteBuf buf = new GByteBuf(data);
			short code = buf.ReadShort();
			byte count = buf.ReadByte();
			com.battle.check.POrdersPacker packer = null;
			for (int i = 0; i < count; i++)
			{
				GProtocolClass p = com.battle.check.GProtocolFactory.newInstance(buf.ReadByte());
				p.read(buf);
				if (packer == null)
				{
					packer = p as com.battle.check.POrdersPacker;
				}
			}
			Reply r = new Reply();
			r.ContentType = "application/octet-stream";
			r.Headers["compress"] = "false";
			if (code != 2933)
			{
				r.Headers["item-size"] = "0";
				return r;
			}
			bool victory = packer != null && packer.isVictory > 0;
			// A battle report's replay (by its battle id) carries the two sides it was fought with.
			sbyte[] replay = packer != null ? Replies.Replay(m_Owner.Game, packer.battleID) : null;
			int battleType = packer != null ? packer.battleType : 0;
			string result = null;
			// Tournament battles (71, 72) are fought here, as they start: the check's result and its result string.
			if (replay == null && (battleType == 71 || battleType == 72))
			{
				victory = Replies.TournamentChecked(m_Owner.Game, m_Owner.GameThreadWork, battleType, out result);
			}
			com.battle.check.POverInfo over = new com.battle.check.POverInfo();
			over.battleID = 0;
			over.winFlag = victory;
			over.overTurn = 0;
			over.resultString = result;
			over.downLoadData = replay ?? new sbyte[0];
			GByteBuf outBuf = new GByteBuf();
			outBuf.WriteShort(code);
			outBuf.WriteByte((byte)1);
			outBuf.WriteByte((byte)over.cid());
			over.write(outBuf);
			r.Body = outBuf.GetCopy();
			r.Headers["item-size"] = "1";
			if (replay != null)
			{
				return r;
			}
			m_Owner.Game.State.BattleCheckedId(packer != null ? packer.battleID : null);
			// Arena battles (11, 12) fetch their result themselves.
			if (battleType != 71 && battleType != 72 && battleType != 11 && battleType != 12)
			{
				if (battleType == 60)
				{
					Replies.ChallengeChecked(m_Owner.Game, victory);
				}
				m_Owner.Game.BattleChecked(victory, packer);
			}
			return r;
		}

		private static Request ReadRequest(Stream s)
		{
			string line = ReadLine(s);
			if (string.IsNullOrEmpty(line))
			{
				return null;
			}
			string[] parts = line.Split(' ');
			Request req = new Request();
			req.Method = parts[0];
			string target = parts.Length > 1 ? parts[1] : "/";
			string h;
			while (!string.IsNullOrEmpty(h = ReadLine(s)))
			{
				int colon = h.IndexOf(':');
				if (colon > 0)
				{
					req.Headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
				}
			}
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				Uri u = new Uri(target);
				req.Host = u.Authority;
				target = u.PathAndQuery;
			}
			else
			{
				req.Headers.TryGetValue("Host", out req.Host);
			}
			int q = target.IndexOf('?');
			req.Path = q >= 0 ? target.Substring(0, q) : target;
			req.Query = q >= 0 ? target.Substring(q + 1) : string.Empty;
			string len;
			if (req.Headers.TryGetValue("Content-Length", out len))
			{
				req.Body = Wire.ReadFully(s, int.Parse(len)) ?? new byte[0];
			}
			return req;
		}

		private static string ReadLine(Stream s)
		{
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = s.ReadByte()) >= 0)
			{
				if (b == '\n')
				{
					return sb.ToString().TrimEnd('\r');
				}
				sb.Append((char)b);
			}
			return sb.Length > 0 ? sb.ToString() : null;
		}

		private static void Write(Stream s, Request req, Reply reply)
		{
			byte[] body = reply.Body;
			int status = reply.Status;
			StringBuilder head = new StringBuilder();
			string range;
			if (status == 200 && req.Headers.TryGetValue("Range", out range) && range.StartsWith("bytes="))
			{
				string[] se = range.Substring(6).Split('-');
				long start = long.Parse(se[0]);
				long end = se.Length > 1 && se[1].Length > 0 ? Math.Min(long.Parse(se[1]), body.Length - 1) : body.Length - 1;
				if (start < body.Length)
				{
					byte[] part = new byte[end - start + 1];
					Array.Copy(body, start, part, 0, part.Length);
					head.Append("Content-Range: bytes ").Append(start).Append('-').Append(end).Append('/').Append(body.Length).Append("\r\n");
					body = part;
					status = 206;
				}
			}
			string reason = status == 200 ? "OK" : status == 206 ? "Partial Content" : status == 404 ? "Not Found" : "Error";
			StringBuilder sb = new StringBuilder();
			sb.Append("HTTP/1.1 ").Append(status).Append(' ').Append(reason).Append("\r\n");
			sb.Append("Content-Type: ").Append(reply.ContentType).Append("\r\n");
			sb.Append("Content-Length: ").Append(body.Length).Append("\r\n");
			sb.Append("Accept-Ranges: bytes\r\n");
			sb.Append("Connection: close\r\n");
			foreach (KeyValuePair<string, string> kv in reply.Headers)
			{
				sb.Append(kv.Key).Append(": ").Append(kv.Value).Append("\r\n");
			}
			sb.Append(head).Append("\r\n");
			byte[] headBytes = Encoding.ASCII.GetBytes(sb.ToString());
			s.Write(headBytes, 0, headBytes.Length);
			if (req.Method != "HEAD")
			{
				s.Write(body, 0, body.Length);
			}
			s.Flush();
		}

		public void Dispose()
		{
			m_Listener.Stop();
		}
	}
}
