/*
 * Background writer for one connection, looping every 16 ms. Once clientComplete is 2 and the
 * socket is still connected, it drains the send queue onto the socket. When a retryable close has
 * left clientComplete at 0, it reconnects at most once a second. With nothing queued it sends
 * pings at ping_interval, so reconnects are only attempted while something waits to be sent.
 */
using System;
using System.IO;
using System.Threading;
using System.Net;

namespace g.net
{

	public class GSocketSender
	{
		public const int WRITE_BUF_SIZE = 512;

		private bool isRunning;
		private Thread t;
		private GConnection connection;

		public GSocketSender(GConnection connection)
		{
			this.connection = connection;
			isRunning = true;
			t = new Thread(new ThreadStart(Run));
			t.Start();
		}

		private void Run()
		{
			while(isRunning)
			{
				try
				{
					DateTime newTime = DateTime.Now;
					if(connection.sendQueue.Size() > 0)
					{
						BinaryWriter bw = connection.getBinaryWriter();
						if (bw != null && connection.clientComplete == 2 && connection.Connected())
						{
							GSocketRequest request = null;
							bool flag = false;
							bool stop = false;
							int curWriteIndex = 0;
							while ((!stop) && (request = connection.sendQueue.Poll()) != null)
							{
								if(request.GetProtocolCode() == connection.pingCode)
								{
									// Stamps the ping with the current time just before it is
									// encoded.
									request.setParam(0,GConnection.GetTimeStamp());
								}
								if (request.GetProtocolCode() == connection.loginCode)
								{
									// After the login request goes out, nothing else is sent until
									// a response moves state 3 back to 2; the break below ends the
									// batch.
									connection.clientComplete = 3;
								}
								byte[] flushBytes = GSocketRequest.Flush(request, connection.encrypt);
                                UnityEngine.Debug.Log("发送:" + request.GetProtocolCode() +",, "+request.GetSerialUpload());
								
								bw.Write(flushBytes, 0, flushBytes.Length);
								flag = true;
								curWriteIndex += flushBytes.Length;
								// curWriteIndex already includes this packet, so the test counts
								// it twice. With 200-byte packets, the first check gives
								// 200+200=400 and the second gives 200+400=600, so the batch ends
								// after the second packet.
								stop = (flushBytes.Length + curWriteIndex >= WRITE_BUF_SIZE);
								// The receiver's resend loop reads this history after a reconnect.
								connection.addHistory(request);
								if (request.GetProtocolCode() == connection.loginCode)
								{
									break;
								}
							}

							if(flag)
							{
								bw.Flush();
								connection.writeToServer();
							}
						}else
						{
							TimeSpan reconnectSpan = newTime - connection.lastReconnectTime;
							if (connection.clientComplete == 0 && reconnectSpan.TotalMilliseconds >= 1000)
							{
								connection.Reconnect();
								connection.lastReconnectTime = newTime;
							}
						}
					}else
					{// ping packet
						if((newTime - connection.lastPingTime).TotalMilliseconds >= connection.ping_interval)
						{
							connection.SendPing();
						}
					}
				} catch (IOException)
				{
					if (connection.clientComplete != -1)
					{
						// Close(true) sets state 0, which the reconnect branch above picks up once
						// data is queued.
						connection.Close(true);
						//自动重连，如果connectionFailCount已经到了最大，不会再规定出去的
						this.connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_SHUTDOWN, connection.closeCode));
						connection.closeCode = 0;
					}
				} catch (WebException )
				{
					if (connection.clientComplete != -1)
					{
						connection.Close(true);
                        // 自动重连，如果connectionFailCount已经到了最大，不会再规定出去的
						this.connection.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_SHUTDOWN, connection.closeCode));
						connection.closeCode = 0;
                    }
				}
				catch (Exception e)
				{//服务器协议解包等原因出现异常，这时候重连几次也会这样。
					// Close(false) sets state -1, so the reconnect branch, which needs 0, does not
					// fire.
					connection.Close(false);
					//不让重连是因为，不让他继续解析未知包
					connection.closeCode = 0;
					UnityEngine.Debug.Log(e.Message + "\r\n" + e.StackTrace);
				}

				Thread.Sleep(16);
			}
		}

		private byte[] extendWriteBuf(byte[] _writeBuf)
		{
			byte[] tmpBuf = new byte[_writeBuf.Length * 2];
			_writeBuf.CopyTo(tmpBuf, 0);
			return tmpBuf;
		}

		public void StopThread()
		{
			isRunning = false;
		}
	}
}
