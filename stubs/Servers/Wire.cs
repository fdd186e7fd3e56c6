// Stand-in for the game server's side of the client's socket wire format (see src/g/net GSocketRequest.Flush,
// GSocketReceiver and GSocketResponse.Build): frames are read and written with the game's own GByteBuf,
// GProtocolClass objects, GBaseTypeTools and GCompressUtil.
using System;
using System.IO;
using g.net;
using g.utils;
using com.tellaren.legend.net.protocol;

namespace Servers
{
	internal static class Wire
	{
		internal static readonly GPFactory Factory = new GPFactory(GProtocolFactory.newInstance);

		/// <summary>Writes one parameter as the client's readers expect: object = cid + fields, else a tagged base type.</summary>
		internal static void WriteParam(GByteBuf buf, object o)
		{
			GProtocolClass p = o as GProtocolClass;
			if (p != null)
			{
				buf.WriteByte((byte)p.cid());
				p.write(buf);
			}
			else
			{
				GBaseTypeTools.writeBaseType(buf, o);
			}
		}

		/// <summary>Server -> client frame: [int32 len][byte flags 0][int64 serialDownload][int16 code][byte count][params].</summary>
		internal static byte[] Frame(long serialDownload, short code, object[] slots)
		{
			GByteBuf data = new GByteBuf();
			data.WriteShort(code);
			data.WriteByte((byte)slots.Length);
			foreach (object o in slots)
			{
				WriteParam(data, o);
			}
			byte[] body = data.GetCopy();
			GByteBuf frame = new GByteBuf(13 + body.Length);
			frame.WriteInt(9 + body.Length);
			frame.WriteByte((byte)0);
			frame.WriteLong(serialDownload);
			frame.WriteBytes(body);
			return frame.GetCopy();
		}

		/// <summary>
		/// Reads one client frame [int32 len][byte flags][int32 serialUpload][payload] and decodes the payload with
		/// the client's own GSocketResponse.Build (same layout: code, count, tagged params). Null at end of stream.
		/// </summary>
		internal static GSocketResponse ReadRequest(Stream s)
		{
			byte[] lenBytes = ReadFully(s, 4);
			if (lenBytes == null)
			{
				return null;
			}
			int len = lenBytes[0] << 24 | lenBytes[1] << 16 | lenBytes[2] << 8 | lenBytes[3];
			byte[] packet = ReadFully(s, len);
			if (packet == null)
			{
				return null;
			}
			GByteBuf head = new GByteBuf(packet);
			byte flags = head.ReadByte();
			int serialUpload = head.ReadInt();
			byte[] payload = new byte[len - 5];
			Array.Copy(packet, 5, payload, 0, payload.Length);
			if ((flags & 0x1) == 0x1)
			{
				payload = GCompressUtil.DecompressBytes(payload);
			}
			GByteBuf inner = new GByteBuf(9 + payload.Length);
			inner.WriteByte((byte)0);
			inner.WriteLong(serialUpload);
			inner.WriteBytes(payload);
			return GSocketResponse.Build(inner.GetCopy(), Factory);
		}

		internal static byte[] ReadFully(Stream s, int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n)
			{
				int r = s.Read(b, got, n - got);
				if (r <= 0)
				{
					return null;
				}
				got += r;
			}
			return b;
		}
	}
}
