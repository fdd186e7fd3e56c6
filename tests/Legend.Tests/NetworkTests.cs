/*
 * Checks the client socket layer against a hand-written server side. Client frames come off a
 * buffer or a loopback socket and are unwrapped by ClientFrameToPacket with a Decrypter, then
 * parsed by GSocketResponse.Build. ServerFrame writes the replies the client reads. WaitFor drains
 * the connection's PollMessage queue until the wanted event or response appears. A last test
 * checks how Replace2 merges a player update.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using com.tellaren.legend.net.protocol;
using g.net;
using g.utils;
using Xunit;

namespace Legend.Tests
{
	public class NetworkTests
	{
		// The key GSimpleEncrypt adds; a server takes it off again.
		static readonly byte[] PrivateKey = Encoding.UTF8.GetBytes("ENCRYPT_KEY_PLACEHOLDER");

		/// <summary>
		/// Undoes GSimpleEncrypt: its key indices run across the whole connection.
		/// </summary>
		class Decrypter
		{
			/// <summary>
			/// pi walks PrivateKey and qi walks the public key. Both keep their positions between
			/// Decode calls, so one Decrypter must see every frame of a connection, in order.
			/// </summary>
			byte[] pub;
			int pi, qi;
			public Decrypter(string publicKey) { pub = Encoding.UTF8.GetBytes(publicKey); }
			public void Decode(byte[] b)
			{
				for (int i = 0; i < b.Length; i++)
				{
					// The cast keeps only the low byte, so the sum wraps modulo 256.
					b[i] = (byte)(b[i] - PrivateKey[pi] + pub[qi]);
					pi = (pi + 1) % PrivateKey.Length;
					qi = (qi + 1) % pub.Length;
				}
			}
		}

		/// <summary>
		/// Reads one client frame [len][flags][serial][payload] and turns it into the server-side
		/// packet [flags][serialDownload][payload] that GSocketResponse.Build reads.
		/// </summary>
		static byte[] ClientFrameToPacket(Stream s, Decrypter dec, out byte flags)
		{
			byte[] head = ReadExactly(s, 4);
			// len counts everything after the 4-byte header: 1 flag byte, a 4-byte serial, then
			// the payload. A len of 20 therefore leaves 15 payload bytes.
			int len = new GByteBuf(head).ReadInt();
			GByteBuf frame = new GByteBuf(ReadExactly(s, len));
			flags = frame.ReadByte();
			frame.ReadInt();
			byte[] payload = frame.ReadBytes(len - 5);
			dec.Decode(payload);
			GByteBuf packet = new GByteBuf();
			packet.WriteByte(flags);
			// The client serial is dropped, and a zero long is written where Build reads
			// serialDownload.
			packet.WriteLong(0);
			packet.WriteBytes(payload);
			return packet.GetCopy();
		}

		static byte[] ReadExactly(Stream s, int n)
		{
			byte[] b = new byte[n];
			// Stream.Read may return fewer bytes than asked, so it loops. A return of 0 means the
			// peer closed, which is reported as EndOfStreamException.
			for (int got = 0; got < n; )
			{
				int r = s.Read(b, got, n - got);
				if (r <= 0) throw new EndOfStreamException();
				got += r;
			}
			return b;
		}

		/// <summary>
		/// A server message: [len][flags 0][serialDownload][code][count][tagged params].
		/// </summary>
		static byte[] ServerFrame(short code, params object[] args)
		{
			GByteBuf data = new GByteBuf();
			data.WriteByte((byte)0);
			data.WriteLong(1);
			data.WriteShort(code);
			// The parameter count is a single byte, so at most 255 args fit.
			data.WriteByte((byte)args.Length);
			foreach (object o in args)
			{
				GBaseTypeTools.writeBaseType(data, o);
			}
			GByteBuf frame = new GByteBuf();
			// The length prefix covers the 12 header bytes (1 + 8 + 2 + 1) plus the written
			// params.
			frame.WriteInt(data.WriteOffset());
			frame.WriteBytes(data.GetCopy());
			return frame.GetCopy();
		}

		[Fact]
		public void MailRequestSurvivesFramingCompressionAndEncryption()
		{
			Random rnd = new Random(7);
			sbyte[] ids = new sbyte[16];
			for (int i = 0; i < ids.Length; i++) ids[i] = (sbyte)rnd.Next(-128, 128);
			StringBuilder content = new StringBuilder();
			for (int i = 0; i < 120; i++) content.Append("mail ");
			GSocketRequest request = new SendMailRequest(ids, "title", content.ToString()).SocketRequest;

			byte[] wire = GSocketRequest.Flush(request, new GSimpleEncrypt("server-key"));
			byte flags;
			byte[] packet = ClientFrameToPacket(new MemoryStream(wire), new Decrypter("server-key"), out flags);
			GSocketResponse back = GSocketResponse.Build(packet, GProtocolFactory.newInstance);

			// The content alone is 600 characters, so a frame under 500 bytes shows the payload
			// was compressed. The test also expects bit 0 of flags to be set.
			Assert.Equal(1, flags & 0x1);
			Assert.True(wire.Length < 500);
			Assert.Equal(1082, back.GetProtocolCode());
			Assert.Equal(ids, (sbyte[])back.GetObject(0));
			Assert.Equal("title", back.GetString(1));
			Assert.Equal(content.ToString(), back.GetString(2));
		}

		[Fact]
		public void ConnectionLogsInFirstAndRoutesRepliesToPollMessage()
		{
			// Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			PLogin login = new PLogin();
			login.uid = "player-1";
			GSocketConnection connection = new GSocketConnection("127.0.0.1", port, int.MaxValue, 1000, login, 1001, GProtocolFactory.newInstance, "test");
			try
			{
				// Queued before the connection is up: it must wait until the login is answered.
				connection.Send(new GetPlayerDataRequest().SocketRequest);
				var accept = listener.AcceptTcpClientAsync();
				Assert.True(accept.Wait(5000));
				NetworkStream s = accept.Result.GetStream();
				s.ReadTimeout = 5000;
				// The handshake carries the string the client then encrypts with, so the Decrypter
				// is built from the same text.
				s.Write(ServerFrame(GProtocolCodes.NET_ACTIVE, "server-key", 0));
				Decrypter dec = new Decrypter("server-key");

				byte flags;
				// The first frame is code 1000 carrying the PLogin, not the request queued
				// earlier.
				GSocketResponse first = GSocketResponse.Build(ClientFrameToPacket(s, dec, out flags), GProtocolFactory.newInstance);
				Assert.Equal(1000, first.GetProtocolCode());
				Assert.Equal("player-1", ((PLogin)first.Get(0)).uid);
				Assert.Equal(GSocketEventType.CONNECTION_COMPLETED, WaitFor<GSocketEvent>(connection, e => e.GetStype() == GSocketEventType.CONNECTION_COMPLETED).GetStype());

				// Answering code 1000 releases the queued request, which goes out as 1012. It
				// continues the same key stream, so the same dec must read it.
				s.Write(ServerFrame(1000, 0));
				GSocketResponse second = GSocketResponse.Build(ClientFrameToPacket(s, dec, out flags), GProtocolFactory.newInstance);
				Assert.Equal(1012, second.GetProtocolCode());

				s.Write(ServerFrame(1012, 0, "reply"));
				GSocketResponse reply = WaitFor<GSocketResponse>(connection, r => r.GetProtocolCode() == 1012);
				// Index 0 of the reply holds the 0 written first, so the string sits at index 1.
				Assert.Equal("reply", reply.GetString(1));
			}
			finally
			{
				connection.Shutdown();
				listener.Stop();
			}
		}

		// A server that closes the socket without its close message: the client reports the loss and connects again,
		// login first, for the next request.
		[Fact]
		public void ConnectionClosedByTheServerIsReportedAndReconnects()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			GSocketConnection connection = new GSocketConnection("127.0.0.1", port, int.MaxValue, 1000, new PLogin(), 1001, GProtocolFactory.newInstance, "test");
			try
			{
				var accept = listener.AcceptTcpClientAsync();
				Assert.True(accept.Wait(5000));
				accept.Result.Close();
				WaitFor<GSocketEvent>(connection, e => e.GetStype() == GSocketEventType.CLOSE_CAUSE_SHUTDOWN);

				// Sending after the loss makes the client connect again. The new socket gets a
				// fresh Decrypter, since its key positions start over.
				connection.Send(new GetPlayerDataRequest().SocketRequest);
				accept = listener.AcceptTcpClientAsync();
				Assert.True(accept.Wait(5000));
				NetworkStream s = accept.Result.GetStream();
				s.ReadTimeout = 5000;
				s.Write(ServerFrame(GProtocolCodes.NET_ACTIVE, "server-key", 0));
				byte flags;
				GSocketResponse first = GSocketResponse.Build(ClientFrameToPacket(s, new Decrypter("server-key"), out flags), GProtocolFactory.newInstance);
				Assert.Equal(1000, first.GetProtocolCode());
			}
			finally
			{
				connection.Shutdown();
				listener.Stop();
			}
		}

		// A player update that brings the fiend record to a player who had none: the record is taken and the fields after
		// it are merged too.
		[Fact]
		public void PlayerUpdateTakesAFiendRecordTheLocalPlayerLacks()
		{
			PPlayer local = new PPlayer();
			local.playerFight = new PPlayerFight();
			PPlayer update = new PPlayer();
			update.playerFight = new PPlayerFight();
			update.playerFight.fiendInfo = new PPlayerFightFiend();
			update.playerFight.volunteerId = 7;

			// local has no fiendInfo. After the merge it holds the very same object as the update,
			// not a copy, and volunteerId is merged as well.
			local.Replace2(update);

			Assert.Same(update.playerFight.fiendInfo, local.playerFight.fiendInfo);
			Assert.Equal(7, local.playerFight.volunteerId);
		}

		static T WaitFor<T>(GConnection connection, Func<T, bool> match) where T : GSocketMessage
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < 5000)
			{
				// Messages of another type, or ones that fail match, are taken off the queue and
				// dropped. It sleeps only when the queue was empty, and throws TimeoutException
				// after 5 seconds.
				T message = connection.PollMessage() as T;
				if (message != null && match(message))
				{
					return message;
				}
				if (message == null)
				{
					System.Threading.Thread.Sleep(10);
				}
			}
			throw new TimeoutException(typeof(T).Name);
		}
	}
}
