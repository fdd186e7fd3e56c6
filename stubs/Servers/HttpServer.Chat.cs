// Stand-in for the chat server the chat test scene (ChatUI, ChatNetwork) posts to (ChatHttpCoder's layout): login
// (2000) answers with the address the client reached, a sent message (2001) is kept in its channel, and a poll (2002)
// returns the channel's messages.
using System.Collections.Generic;
using g.net;
using g.utils;
using com.tellaren.protocol;

namespace Servers
{
	public sealed partial class HttpServer
	{
		private readonly Dictionary<string, List<PChatMessage>> m_Channels = new Dictionary<string, List<PChatMessage>>();
		private long m_ChatSerial;

		private Reply Chat(Request req)
		{
			GByteBuf buf = new GByteBuf(req.Body);
			buf.ReadInt();
			buf.ReadByte();
			buf.ReadInt();
			short code = buf.ReadShort();
			byte count = buf.ReadByte();
			List<GProtocolClass> args = new List<GProtocolClass>();
			for (int i = 0; i < count; i++)
			{
				GProtocolClass p = GProtocolFactory.newInstance(buf.ReadByte());
				p.read(buf);
				args.Add(p);
			}
			PChatChannel channel = (PChatChannel)args[0];
			List<PChatMessage> messages;
			string key = channel.serverId + "/" + channel.channelType + "/" + channel.channelId;
			lock (m_Channels)
			{
				if (!m_Channels.TryGetValue(key, out messages))
				{
					m_Channels[key] = messages = new List<PChatMessage>();
				}
			}
			PBaseResult ok = new PBaseResult();
			ok.result = 0;
			List<GProtocolClass> reply = new List<GProtocolClass> { ok };
			if (code == ChatProtocolCode.LOGIN_SERVER)
			{
				PLogin login = (PLogin)args[1];
				login.serverAddr = req.Host;
				reply.Add(login);
			}
			lock (messages)
			{
				if (code == ChatProtocolCode.SEND_MSG)
				{
					messages.Add((PChatMessage)args[1]);
				}
				if (code == ChatProtocolCode.GET_MSG)
				{
					reply.AddRange(messages);
				}
			}
			GByteBuf data = new GByteBuf();
			data.WriteByte((byte)0);
			data.WriteLong(System.Threading.Interlocked.Increment(ref m_ChatSerial));
			data.WriteShort(code);
			data.WriteByte((byte)reply.Count);
			foreach (GProtocolClass p in reply)
			{
				data.WriteByte((byte)p.cid());
				p.write(data);
			}
			byte[] packet = data.GetCopy();
			GByteBuf body = new GByteBuf();
			body.WriteInt(packet.Length);
			body.WriteBytes(packet);
			Reply r = new Reply();
			r.ContentType = "application/octet-stream";
			r.Body = body.GetCopy();
			r.Headers["response_size"] = "1";
			return r;
		}
	}
}
