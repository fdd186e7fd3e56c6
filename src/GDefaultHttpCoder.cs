/*
 * Turns a GSocketRequest into an HTTP body and turns the HTTP reply back into an array of
 * GSocketResponse. Encode writes a short protocol code and a one-byte parameter count. For each
 * parameter it then writes a one-byte class id followed by the parameter's own bytes, optionally
 * compresses the result, and sets the Compress and Item-Size request headers. Decode reverses this
 * for as many responses as the item-size reply header gives, building each parameter through the
 * static factory. Dispense then hands each decoded response, or a single null on error, to the one
 * callback stored by the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using g.http;
using g.net;
using g.utils;

/// <summary>
/// 游戏编解码器
/// </summary>
public class GDefaultHttpCoder : GIHttpProtocolCoder
{
    /// <summary>
    /// Single key under which the constructor stores the callback and Dispense looks it up, so this
    /// coder keeps exactly one callback.
    /// </summary>
    private const string KEY = "DEF";

    /// <summary>
    /// Static and shared by every instance. Decode calls it with each class id to get an empty
    /// object to read into, so it must be assigned before any reply is decoded.
    /// </summary>
    public static GPFactory factory;

    public GDefaultHttpCoder(GRespCallBack callback)
    {
        RegisterRespCall(KEY, callback);
    }

    public override byte[] Encode(GHttpRequest request, GHttpReactor reactor)
    {
        GSocketRequest req = request.Request as GSocketRequest;
        GByteBuf buffer = new GByteBuf();
        buffer.WriteShort(req.GetProtocolCode());
        // The parameter count is written as one byte, so it only holds counts up to 255.
        buffer.WriteByte((byte)req.ParamCount);
        for (int i = 0; i < req.ParamCount; i++)
        {
            GProtocolClass param = (GProtocolClass)req.GetParam(i);
            buffer.WriteByte((byte)param.cid());
            param.write(buffer);
        }
        byte[] data = null;
        if (req.IsCompress)
        {
            data = GCompressUtil.Compress(buffer.GetBytes(), 0, buffer.ReadableBytes());
        }
        else
        {
            data = buffer.ReadBytes(buffer.ReadableBytes());
        }
        reactor.ReqHeads.Add("Compress", req.IsCompress.ToString());
        // One request is packed per body, matching the value 1 sent in this header.
        reactor.ReqHeads.Add("Item-Size", "1");
        return data;
    }

    public override void Dispense(GHttpReactor reactor, object response)
    {

        GRespCallBack callback = GetRespCall(KEY);
        if (reactor.IsError)
        {
            callback(reactor, null);
        }
        else
        {
            GSocketResponse[] resps = response as GSocketResponse[];
            foreach (GSocketResponse resp in resps)
                callback(reactor, resp);
        }
    }

    public override object Decode(WWW www, GHttpClient client, GHttpReactor reactor)
    {
        GSocketRequest request = reactor.Request as GSocketRequest;
        try
        {
            byte[] data = null;
            bool isCompress = IsCompress(reactor.RespHeads);
            if (isCompress)
            {
                data = GCompressUtil.DecompressBytes(www.bytes);
            }
            else
            {
                data = www.bytes;
            }
            // A missing or unparsable item-size header gives 0, so no responses are read and an
            // empty array is returned.
            int resSize = GetItemSize(reactor.RespHeads);
            GByteBuf buffer = new GByteBuf(data);
            GSocketResponse[] resps = new GSocketResponse[resSize];
            for (int i = 0; i < resSize; i++)
            {
                short cmd = buffer.ReadShort();
                byte num = buffer.ReadByte();
                GProtocolClass[] gpcs = new GProtocolClass[num];
                for (int j = 0; j < num; j++)
                {
                    byte cid = buffer.ReadByte();
                    GProtocolClass gpc = factory(cid);
                    gpc.read(buffer);
                    gpcs[j] = gpc;
                }
                resps[i] = new GSocketResponse(cmd, 0, gpcs);
            }
            return resps;
        }
        catch (Exception e)
        {
            // Any read failure, such as a truncated body, is logged, and Decode returns null.
            Debug.Log(e);
        }
        return null;
    }

    public bool IsCompress(Dictionary<string, string> respHeads)
    {
        bool res = false;
        string str;
        respHeads.TryGetValue("compress", out str);
        if (str != null)
            bool.TryParse(str, out res);
        return res;
    }

    public int GetItemSize(Dictionary<string, string> respHeads)
    {
        int res = 0;
        string str;
        respHeads.TryGetValue("item-size", out str);
        if (str != null)
            int.TryParse(str, out res);
        return res;
    }
}
