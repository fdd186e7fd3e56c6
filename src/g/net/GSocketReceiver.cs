/*
 * Background reader for one connection. Its thread sleeps while no reader is set and otherwise
 * decodes one length-prefixed frame at a time through readBR. Control frames (activation, server
 * close, reconnect result, ping reply) update shared connection state directly. Every other
 * response is queued on receiveQueue for the consumer. I/O errors, including end of stream,
 * trigger a retryable close unless the connection was closed on purpose; any other exception
 * closes it for good.
 */
using System;
using System.IO;
using System.Threading;

namespace g.net
{
	public class GSocketReceiver
	{
		private BinaryReader br;
		private bool isRunning;
		private Thread t;
		private GConnection connection;

		public GSocketReceiver(GConnection connection)
		{
			this.connection = connection;
			isRunning = true;
			t = new Thread(new ThreadStart(Run));
			t.Start();
		}

		public void Init(BinaryReader br)
		{
			this.br = br;
		}

		private void Run()
		{
			while (isRunning)
			{
				try
				{
					if(this.br != null)
					{
						readBR(connection,br);
					}else
					{
						// Close nulls br, so after a disconnect the loop idles here until Connect
						// calls Init again.
						Thread.Sleep(16);
					}
				} catch (IOException e)
				{
					// EndOfStreamException is an IOException, so a peer disconnect lands here. A
					// value of -1 means Close(false) already ran, and the close is not reported
					// again.
					if (connection.clientComplete != -1)
					{
						connection.Close(true);
						this.connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_SHUTDOWN, connection.closeCode));
						connection.closeCode = 0;
						//socket被强行关闭,对方可能盗号、作弊或者其他原因
						UnityEngine.Debug.Log(e.Message + "\r\n" + e.StackTrace);
					}
				}
				catch (Exception e)
				{//服务器协议解包等原因出现异常，这时候重连几次也会这样。
					this.connection.Close(false);
					connection.closeCode = 0;
					UnityEngine.Debug.Log(e.Message + "\r\n" + e.StackTrace);
				}
			}
		}

		private static int readLen(BinaryReader br)
		{
			int intLen = 4;
			byte[] lenBytes = new byte[intLen];
			int readLen = br.Read(lenBytes, 0, intLen);
			// Zero bytes on the first read means the stream has ended. A partial read is completed
			// until all four bytes arrive.
			if (readLen >= 1)
			{
				int tmpReadLen;
				while (readLen < intLen)
				{
					tmpReadLen = br.Read(lenBytes, readLen, intLen - readLen);
					if (tmpReadLen <= 0)
					{
						throw new EndOfStreamException();
					}
					readLen += tmpReadLen;
				}

				// Big-endian: bytes 00 00 01 2C give 300. If the top bit is set, the length comes
				// out negative and the frame is skipped.
				int len = lenBytes[0] << 24 | lenBytes[1] << 16 | lenBytes[2] << 8 | lenBytes[3];

				return len;
			}
			throw new EndOfStreamException();
		}
		internal static bool readBR(GConnection connection, BinaryReader br)
		{
			int protocolLen = GSocketReceiver.readLen(br);
			if (protocolLen <= 0)
			{
				return true;
			}

			byte[] packet;
			using (MemoryStream packetStream = new MemoryStream())
			{
				// Reads exactly protocolLen bytes in chunks of at most 8192; a 20000-byte frame
				// takes at least three reads (8192, 8192, 3616).
				byte[] chunk = new byte[Math.Min(protocolLen, 8192)];
				int remaining = protocolLen;
				int tmpReadLen;
				while (remaining > 0)
				{
					tmpReadLen = br.Read(chunk, 0, Math.Min(remaining, chunk.Length));
					if (tmpReadLen <= 0)
					{
						throw new EndOfStreamException();
					}
					packetStream.Write(chunk, 0, tmpReadLen);
					remaining -= tmpReadLen;
				}
				packet = packetStream.ToArray();
			}
			
			GSocketResponse response = GSocketResponse.Build(packet,connection.factory);

			if(response.GetProtocolCode() == GProtocolCodes.NET_ACTIVE)
			{
				// 同步密钥
				string publicKey = response.GetString(0);
				int offsetMillisecond = response.GetInt(1);
				connection.offsetMillisecond = offsetMillisecond;
				// A fresh GSimpleEncrypt restarts both key positions at zero for the new session,
				// and state 2 lets the sender start writing.
				connection.encrypt = new GSimpleEncrypt(publicKey);
				connection.clientComplete = 2;
				connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CONNECTION_COMPLETED));
			}else if(response.GetProtocolCode() == GProtocolCodes.NET_CLOSE_CODE)
			{
				// 关闭链接
				sbyte code = response.GetSbyte(0);
				connection.closeCode = code;
				connection.Shutdown();
				connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_CLOSED, code));
			}else if(response.GetProtocolCode() == GProtocolCodes.NET_RECONNECTED)
			{
				// 恢复链接	
				bool reconnectSuccess = response.GetBool(0);
				int serialUpload = response.GetInt(1);
				
				// 重发丢失数据
				if(reconnectSuccess)
				{
					// Walks the history newest first and resends each request whose serial exceeds
					// the one the server reports, stopping at the first that does not; this relies
					// on ascending serial order. With serials 5 to 8 and serialUpload 6, requests
					// 8 and 7 are resent.
					for(int i= connection.uploadRequestHistory.Count -1;i >= 0;i--)
					{
						GSocketRequest request = connection.uploadRequestHistory[i];
						if(serialUpload < request.GetSerialUpload())
						{
							connection.Send(request, true);
						}else
						{
							break;
						}
					}
					connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CONNECTION_RECONNECT));
				}else
				{
					connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CONNECTION_NEWCONNECT));
				}
			}
			else if (response.GetProtocolCode() == connection.pingCode)
			{     // 接收的是Ping协议
				
				// The round trip is now minus the send stamp, and the server clock at receipt is
				// estimated as its stamp plus half the round trip. Sent 1000, now 1100 and server
				// 5000 give 5050 and an offset of -3950.
				long sendMillisecond = response.GetLong(1);
				long serverMillisecond = response.GetLong(2);
				
				long nowMillisecond = GConnection.GetTimeStamp();

				long intervalMillisecond = (nowMillisecond - sendMillisecond);
				long receiveMillisecond = serverMillisecond + intervalMillisecond/2;
				long intervalTime = nowMillisecond - receiveMillisecond;
				connection.serverOffsetMilliseconds = intervalTime;
			}else
			{
				if (response.GetSerialDownload() > 0)
				{
					connection.lastDownloadSerial = response.GetSerialDownload();
				}
				connection.receiveQueue.Offer(response);
				// An ordinary response after the login request (state 3) returns the sender to
				// state 2.
				if (connection.clientComplete == 3)
				{
					connection.clientComplete = 2;
				}
			}

			return false;
		}

		public void StopThread()
		{
			isRunning = false;
			if (t != null)
			{
				// Interrupt wakes the thread from Sleep. The ThreadInterruptedException reaches
				// the general catch, which closes without retry before the loop exits.
				t.Interrupt();
			}
		}
		public void Close()
		{
			try
			{
				if (br != null)
				{
					br.Close();
					br = null;
				}
			}
			catch (IOException e)
			{
                UnityEngine.Debug.Log(e.Message + "\r\n" + e.StackTrace);
			}
		}
	}
}
