/*
 * TCP implementation of GConnection. Connect resolves the host once and opens a blocking no-delay
 * socket. One network stream is shared between the writer the sender thread fetches and the reader
 * handed to the receiver thread. Progress is tracked in clientComplete: Close(true) sets 0 so the
 * sender retries, Close(false) sets -1, a successful connect sets 1, and the server's activation
 * raises it to 2. Failed attempts are counted, and at maxConnectFailCount they become a final
 * close.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace g.net
{
	public class GSocketConnection : GConnection
	{
		private Socket client;
		private BinaryWriter bw;

        public GSocketConnection(string host, int port, int maxConnectFailCount, short loginCode, GProtocolClass pLogin, short pingCode, GPFactory factory, string name)
            : base(host, port, maxConnectFailCount, loginCode, pLogin, pingCode, factory, name)
		{
            
			// Both helpers start their threads at once; the receiver idles until Init supplies a
			// reader.
			receiver = new GSocketReceiver(this);
            sender = new GSocketSender(this);
		}

		protected override void Connect()
		{
			lock (this.connectLock)
			{
				try
				{
					// Releases any previous writer, reader and socket first; the reset event tells
					// consumers that the old session is gone.
					this.Close(false);

					this.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_RESET));
					clientComplete = 1;

					Socket client = null;
					if(ipAddress == null)
					{
						ipAddress = Dns.GetHostAddresses(host);
					}

					// The socket family follows the first resolved address.
					if (ipAddress[0].AddressFamily == AddressFamily.InterNetworkV6)
					{
						// IPv6地址
						client = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
					}
					else
					{
						// IPv4地址
						client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					}
					
					client.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
					client.Blocking = true;
					client.Connect(ipAddress, this.port);
					
					NetworkStream netStrem = new NetworkStream(client);
					this.bw = new BinaryWriter(netStrem);
					this.receiver.Init(new BinaryReader(netStrem));
					
					
					this.client = client;
					
					connectFailCount = 0;
					this.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CONNECTION_CREATED));

				}catch(Exception)
				{
						
					this.connectFailCount++;
					this.Close(true);
					// Below the limit, Close(true) leaves clientComplete at 0 so the sender
					// retries. With a limit of 3, the third consecutive failure resets the count
					// and closes for good.
					if (connectFailCount >= this.maxConnectFailCount)
					{
						this.connectFailCount = 0;
						this.Close(false);
						this.receiveQueue.Offer(new GSocketEvent(GSocketEventType.CLOSE_CAUSE_CLOSED));
					}
				}
			}
		}

		public override void Close(bool retry)
		{
			lock (this.connectLock)
			{
				clientComplete = retry? 0 : -1;
					
				if (bw != null)
				{
					bw.Close();
					bw = null;
				}
				if (receiver != null)
				{
					receiver.Close();
				}
				if (client != null)
				{
					client.Close();
					client = null;
				}
			}
		}

		internal override bool Connected()
		{
			lock (this.connectLock)
			{
				if (client == null)
				{
					return false;
				}
				bool blockingState = client.Blocking;
				try
				{
					byte[] tmp = new byte[1];

					// A zero-byte non-blocking send refreshes Socket.Connected, which otherwise
					// reflects only the last I/O operation.
					client.Blocking = false;
					client.Send(tmp, 0, 0);

				} catch (SocketException)
				{
				}
				finally
				{
					client.Blocking = blockingState;
				}
			}
			return client.Connected;
		}

		internal override BinaryWriter getBinaryWriter()
		{
			return this.bw;
		}

		internal override void writeToServer()
		{
		}
	}
}
