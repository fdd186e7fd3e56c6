using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace g.net
{
	/// <summary>
	/// Base of the game connection: queues, state and timers shared by the sender and receiver
	/// threads. clientComplete: -1 dead, 0 waiting to reconnect, 1 socket open and waiting for
	/// NET_ACTIVE, 2 active (the only state that sends), 3 login sent and waiting for a reply.
	/// </summary>
	public abstract class GConnection
	{
		public const int MAX_HISTORY_NUM = 256;

		internal GSocketSender sender;
		internal GSocketReceiver receiver;
		internal object connectLock = new object();

		internal GQueue<GSocketMessage> receiveQueue = new GQueue<GSocketMessage>();
		internal GQueue<GSocketRequest> sendQueue = new GQueue<GSocketRequest>();
		internal GSimpleEncrypt encrypt;

		internal IPAddress[] ipAddress;
		internal string host;
		internal int port;
		internal string name;

		internal int connectFailCount;
		internal int maxConnectFailCount;
		internal volatile int clientComplete = 0;
		internal sbyte closeCode;

		internal GPFactory factory;
		internal short loginCode;
		internal GProtocolClass pLogin;
		internal short pingCode;

		internal long lastDownloadSerial;
		internal DateTime lastPingTime = DateTime.Now;
		internal DateTime lastReconnectTime = DateTime.MinValue;
		// 心跳间隔（毫秒）
		internal int ping_interval = 10000;
		// NET_ACTIVE 下发的时区补偿
		internal int offsetMillisecond;
		// 本地时间减服务器时间，由心跳回复计算
		internal long serverOffsetMilliseconds;

		internal List<GSocketRequest> uploadRequestHistory = new List<GSocketRequest>();

		protected GConnection(string host, int port, int maxConnectFailCount, short loginCode, GProtocolClass pLogin, short pingCode, GPFactory factory, string name)
		{
			this.host = host;
			this.port = port;
			this.maxConnectFailCount = maxConnectFailCount;
			this.loginCode = loginCode;
			this.pLogin = pLogin;
			this.pingCode = pingCode;
			this.factory = factory;
			this.name = name;
			// 登录包在队列里，发送线程发现未连接就去连接
			sendQueue.Offer(GSocketRequest.Build(loginCode, pLogin));
		}

		protected abstract void Connect();
		public abstract void Close(bool retry);
		internal abstract bool Connected();
		internal abstract BinaryWriter getBinaryWriter();
		internal abstract void writeToServer();

		/// <summary>
		/// Puts a fresh login request at the head of the send queue (replacing one left there by a
		/// failed attempt), then connects; the sender sends it once NET_ACTIVE arrives.
		/// </summary>
		internal void Reconnect()
		{
			lock (connectLock)
			{
				GSocketRequest head = sendQueue.Peek();
				if (head != null && head.GetProtocolCode() == loginCode)
				{
					sendQueue.Poll();
				}
				sendQueue.Insert(GSocketRequest.Build(loginCode, pLogin));
				Connect();
			}
		}

		public void Send(GSocketRequest request)
		{
			Send(request, false);
		}

		/// <summary>
		/// toHead puts the request before everything waiting; resent requests go there, newest
		/// first, so they leave in their first order.
		/// </summary>
		internal void Send(GSocketRequest request, bool toHead)
		{
			if (toHead)
			{
				sendQueue.Insert(request);
			}
			else
			{
				sendQueue.Offer(request);
			}
		}

		/// <summary>
		/// Param 0 is overwritten by the sender with the send time in milliseconds.
		/// </summary>
		internal void SendPing()
		{
			lastPingTime = DateTime.Now;
			if (clientComplete != -1)
			{
				Send(GSocketRequest.Build(pingCode, 0L));
			}
		}

		public void Shutdown()
		{
			if (sender != null)
			{
				sender.StopThread();
			}
			if (receiver != null)
			{
				receiver.StopThread();
			}
			Close(false);
		}

		/// <summary>
		/// Keeps the last sent requests for a resumed connection to resend; login and ping are
		/// never resent, and a resent request is kept once.
		/// </summary>
		internal void addHistory(GSocketRequest request)
		{
			if (request.GetProtocolCode() == loginCode || request.GetProtocolCode() == pingCode)
			{
				return;
			}
			lock (uploadRequestHistory)
			{
				if (uploadRequestHistory.Contains(request))
				{
					return;
				}
				uploadRequestHistory.Add(request);
				int size = uploadRequestHistory.Count - MAX_HISTORY_NUM;
				if (size > 0)
				{
					uploadRequestHistory.RemoveRange(0, size);
				}
			}
		}

		/// <summary>
		/// Called on the game thread; null when nothing is waiting.
		/// </summary>
		public GSocketMessage PollMessage()
		{
			return receiveQueue.Poll();
		}

		public long getServerTimeStamp()
		{
			return GetTimeStamp() - serverOffsetMilliseconds;
		}

		public int getOffsetMillisecond()
		{
			return offsetMillisecond;
		}

		/// <summary>
		/// Milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long GetTimeStamp()
		{
			return (DateTime.UtcNow.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;
		}
	}
}
