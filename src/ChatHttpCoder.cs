/*
 * Turns chat requests into HTTP bodies and splits HTTP replies into chat responses for
 * GHttpClient, keeping the session state that spans both directions. A login request clears the
 * encryption object so that it goes out unencrypted, and a NET_ACTIVE reply installs a new
 * GHttpSimpleEncrypt from the server's public key, which then encrypts later requests. Sent chat
 * messages are kept in a bounded history; when a NET_RECONNECTED reply reports the server's last
 * received upload serial, every newer message is posted again. Dispense then routes each remaining
 * response, or an error, to the callback registered for its protocol code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using g.http;
using g.utils;
using g.net;
using com.tellaren.protocol;
using UnityEngine;


/// <summary>
/// 聊天服务器编解码器
/// </summary>
public class ChatHttpCoder : GIHttpProtocolCoder
{
    /// <summary>
    /// Cap on the number of kept SEND_MSG requests; the oldest entries are dropped once the history
    /// grows past it.
    /// </summary>
    private const int MAX_HISTORY_NUM = 256;



    /// <summary>
    /// 聊天服务器在构建装箱类的时候需要用到的工厂类。
    /// 切记，一定要指正确的工厂类
    /// </summary>
    public static GPFactory factory;

    /// <summary>
    /// Null until a NET_ACTIVE reply arrives and again after every login request; while it is null,
    /// Flush leaves payloads unencrypted.
    /// </summary>
    private GHttpSimpleEncrypt simpleEncrypt;
    private long lastDownloadSerial = 0;
    /// <summary>
    /// Kept in order from oldest to newest, which lets the resend loop in Decode stop at the first
    /// entry the server already has.
    /// </summary>
    private List<GHttpRequest> uploadRequestHistory = new List<GHttpRequest>(MAX_HISTORY_NUM);


    /// <summary>
    /// 编码
    /// </summary>
    /// <param name="request"></param>
    /// <param name="reactor"></param>
    /// <returns></returns>
    public override byte[] Encode(GHttpRequest request, GHttpReactor reactor)
    {
        // The request must wrap a ChatHttpRequest. Flush gives it an upload serial before
        // addHistory stores it, so the stored entry carries the serial that the reconnect check
        // compares.
        ChatHttpRequest req = request.Request as ChatHttpRequest;

        /**
         * 这个是登录包，标记着一次连接服务器的开始。所以这里讲加密对象设置为空
         */
        if (req.GetProtocolCode() == ChatProtocolCode.LOGIN_SERVER)
        {
            this.simpleEncrypt = null;
        }

        //获取编码流
        byte[] bytes = ChatHttpRequest.Flush(req, simpleEncrypt);

        //添加历史
        addHistory(request);
        return bytes;
    }
    /// <summary>
    /// 解码
    /// </summary>
    /// <param name="www"></param>
    /// <param name="client"></param>
    /// <param name="reactor"></param>
    public override object Decode(WWW www, GHttpClient client, GHttpReactor reactor)
    {
        //解码，获取所有的协议回复,聊天服务器一次回复可能会有多个协议回复。
        ChatHttpRequest req = reactor.Request as ChatHttpRequest;
        // Control replies (NET_ACTIVE and NET_RECONNECTED) are handled here and never enter this
        // list; only other responses reach Dispense.
        List<ChatHttpResponse> responseList = new List<ChatHttpResponse>();
        try
        {
            //获取数据
            byte[] datas = www.bytes;
            //获取回复的协议个数
            int size = GetSize(reactor.RespHeads);
            // The body is a run of frames, each a four-byte length followed by that many bytes of
            // one response; with no response_size header the count is 0 and no frames are read.
            GByteBuf buf = new GByteBuf(datas);
            for (int i = 0; i < size; i++)
            {
                // 每个协议头是一个int，包含了长度信息
                int len = buf.ReadInt();
                ChatHttpResponse res = ChatHttpResponse.Build(buf.ReadBytes(len), factory);
                if (ChatProtocolCode.NET_ACTIVE == res.GetProtocolCode())
                {
                    PConnectSucceed succeed = (PConnectSucceed)res.Get(0);
                    string publicKey = succeed.publicKey;
                    this.simpleEncrypt = new GHttpSimpleEncrypt(publicKey);
                }
                else if (res.GetProtocolCode() == ChatProtocolCode.NET_RECONNECTED)
                {
                    //连接重连成功了。那么我们开始检查保存的上行数据。
                    PConnectSucceed succeed = (PConnectSucceed)res.Get(0);
                    if (succeed.reconnected)
                    {
                        int serialUpload = succeed.lastUploadSerial;
                        Console.WriteLine("聊天服务器重连成功了， 服务器最后保存的上行序号是:" + serialUpload);
                        // Walks from newest to oldest and posts each message whose serial is above
                        // the server's. For example, with history serials 7, 8, 9 and
                        // lastUploadSerial 7, serials 9 and then 8 are resent and the walk stops
                        // at 7, so resends go out newest first.
                        for (int j = uploadRequestHistory.Count - 1; j >= 0; j--)
                        {
                            GHttpRequest r = uploadRequestHistory[j];
                            ChatHttpRequest cr = r.Request as ChatHttpRequest;
                            //这个请求比最后保持的上行数据要新。所以应当重发这个请求。
                            if (serialUpload < cr.GetSerialUpload())
                            {
                                client.PostAccess(r);
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                }
                else
                {
                    responseList.Add(res);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
            // Any failure while reading the body discards every response already parsed from this
            // reply and returns null.
            return null;
        }

        return responseList;
    }

    /// <summary>
    /// 分发
    /// </summary>
    /// <param name="response"></param>
    public override void Dispense(GHttpReactor reactor, object response)
    {
        // On error the response is not a list, so the callback for the request's own protocol code
        // is called with a null response.
        if (reactor.IsError)
        {
            ChatHttpRequest cRequest = reactor.Request as ChatHttpRequest;

            GRespCallBack call = GetRespCall(cRequest.GetProtocolCode());
            if (call != null)
                call.Invoke(reactor, null);
            else
                Debug.LogError("响应没办法处理，没有任何注册的响应回调[protocolCode=" + cRequest.GetProtocolCode() + "]");
        }
        else
        {
            List<ChatHttpResponse> list = response as List<ChatHttpResponse>;
            foreach (ChatHttpResponse res in list)
            {
                GRespCallBack call = GetRespCall(res.GetProtocolCode());
                if (call != null)
                    call.Invoke(reactor, res);
                else
                    Debug.LogError("响应没办法处理，没有任何注册的响应回调[protocolCode=" + res.GetProtocolCode() + "]");
            }
        }
    }

    /// <summary>
    /// 获取回复对象中协议回复的个数
    /// </summary>
    /// <returns></returns>
    public int GetSize(Dictionary<string, string> respHeads)
    {
        //得到响应的大小
        int size = 0;
        string s = null;
        // TryGetValue leaves s null when the header is absent, and TryParse leaves size at 0 on
        // bad text, so either case yields zero responses.
        respHeads.TryGetValue("response_size", out s);
        if (s != null)
        {
            int.TryParse(s, out size);
        }
        return size;
    }

    private void addHistory(GHttpRequest request)
    {
        ChatHttpRequest chr = request.Request as ChatHttpRequest;
        //只存上行聊天协议
        if (chr.GetProtocolCode() != ChatProtocolCode.SEND_MSG)
        {
            return;
        }
        //当前输入消息历史大于最大记录条恢复的时候，删开头的记录
        this.uploadRequestHistory.Add(request);
        // For example, after adding the 257th message size is 1, so the single oldest entry is
        // removed and 256 remain.
        int size = this.uploadRequestHistory.Count - MAX_HISTORY_NUM;
        if (size > 0)
        {
            uploadRequestHistory.RemoveRange(0, size);
        }
    }
}

/// <summary>
/// 聊天服务器的请求类
/// </summary>
public class ChatHttpRequest
{
    /// <summary>
    /// Shared by all requests; the first serial handed out is 1, which leaves 0 to mean "not yet
    /// assigned".
    /// </summary>
    private static AtomicInteger Serial_Upload_Number = new AtomicInteger(1);

    private short protocolCode;
    private List<GProtocolClass> paramArray;
    private bool isCompress;
    /// <summary>
    /// Set on the first Flush and kept after that, so a request posted again is encoded with the
    /// same serial.
    /// </summary>
    private int serialUpload;
    public int ParamCount
    {
        get { return paramArray.Count; }
    }

    public bool IsCompress
    {
        get { return isCompress; }
    }

    /// <summary>
    /// 构建一个请求
    /// </summary>
    /// <param name="protocolCode"></param>
    /// <param name="paramArray"></param>
    public ChatHttpRequest(short protocolCode, bool isCompress, GProtocolClass[] paramArray)
    {
        this.protocolCode = protocolCode;
        this.isCompress = isCompress;
        // Copies the given array into a new list, so later addPram calls do not change the
        // caller's array.
        this.paramArray = new List<GProtocolClass>(paramArray);
    }

    /// <summary>
    /// 构建一个请求
    /// </summary>
    /// <param name="protocolCode"></param>
    /// <param name="paramArray"></param>
    public static ChatHttpRequest Build(short protocolCode, params GProtocolClass[] paramArray)
    {
        return new ChatHttpRequest(protocolCode, false, paramArray);
    }

    /// <summary>
    /// 构建一个带压缩的请求
    /// </summary>
    /// <param name="protocolCode"></param>
    /// <param name="paramArray"></param>
    public static ChatHttpRequest BuildCompress(short protocolCode, params GProtocolClass[] paramArray)
    {
        return new ChatHttpRequest(protocolCode, true, paramArray);
    }

    /// <summary>
    /// 生成二进制流
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    internal static byte[] Flush(ChatHttpRequest request, GHttpSimpleEncrypt encrypt)
    {
        if (request.serialUpload == 0)
        {
            request.serialUpload = Serial_Upload_Number.GetAndIncrement();
        }
        //流名头信息[2字节协议号][1字节参(装)数量][1字节装箱类型][X字节装箱数据]
        GByteBuf buf = new GByteBuf();
        buf.WriteShort(request.protocolCode);
        // The parameter count and each class id are written as single bytes, so values above 255
        // are cut to their low byte.
        buf.WriteByte((byte)request.paramArray.Count);
        foreach (GProtocolClass b in request.paramArray)
        {
            buf.WriteByte((byte)b.cid());
            b.write(buf);
        }
        // Takes everything written so far as the plain payload.
        byte[] bytes = buf.ReadBytes(buf.WriteOffset());


        // Bit 0x01 of the tag tells the receiver the payload is compressed; compression runs
        // before encryption.
        byte tag = 0x00;
        if (request.isCompress)
        {
            tag |= 0x01;
            bytes = GCompressUtil.Compress(bytes);
        }
        if (encrypt != null)
        {
            encrypt.encode(bytes);
        }

        // The length field counts the tag byte, the four-byte serial and the payload, but not
        // itself: a 20-byte payload gives datasLen 25 and a 29-byte frame.
        int datasLen = 1 + 4 + bytes.Length;

        GByteBuf wholeBuf = new GByteBuf(4 + datasLen);
        wholeBuf.WriteInt(datasLen);
        wholeBuf.WriteByte(tag);
        wholeBuf.WriteInt(request.serialUpload);
        wholeBuf.WriteBytes(bytes);

        return wholeBuf.GetBytes();
    }

    public short GetProtocolCode()
    {
        return protocolCode;
    }

    public GProtocolClass GetParam(int index)
    {
        // An index past the end returns null instead of throwing.
        if (paramArray.Count > index)
            return paramArray[index];
        return null;
    }
    public void addPram(GProtocolClass param)
    {
        paramArray.Add(param);
    }
    public void addPram(params GProtocolClass[] paramArr)
    {
        foreach (GProtocolClass param in paramArr)
        {
            paramArray.Add(param);
        }
    }
    public int GetSerialUpload()
    {
        return serialUpload;
    }


}
