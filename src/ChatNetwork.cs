/*
 * Holds the single chat client. GetInstance sets the response factory and creates the instance,
 * Start builds the GHttpClient with a ChatHttpCoder and registers handlers for login, send and
 * get-message replies, and Close removes them. Requests are posted to the address in addr, and
 * replies come back asynchronously through those handlers to the IChatListener set by SetListener.
 * A login reply that names a different server rewrites addr and sends the same login again before
 * the listener hears anything.
 */
using System;
using System.Collections.Generic;
using g.http;
using g.net;
using g.utils;
using com.tellaren.protocol;
using UnityEngine;

public class ChatNetwork
{
    private static ChatNetwork instance;
    private GHttpClient client;
    private IChatListener listener;
    public static ChatNetwork GetInstance()
    {
        if (instance == null)
        {
            // The factory is set before the instance exists, so ChatHttpCoder can build response
            // parameters from the very first reply.
            ChatHttpCoder.factory = GProtocolFactory.newInstance;
            instance = new ChatNetwork();
        }
        return instance;
    }
    public static string addr = "http://127.0.0.1:9099/ChatSrv/GServerHttpHandle";

    /// <summary>
    /// 启动聊天服务器客户端的时候，一定要确保你已经设置了工厂类[GProtocolFactory.newInstance]
    /// 这是因为聊天服务器客户端在构建装箱类的时候需要用到工厂类。 以及，你需要注册需要的
    /// 协议的回复处理器
    /// </summary>
    public void Start(MonoBehaviour mono, float timeout)
    {
        //启动请求分发器
        this.client = new GHttpClient(new ChatHttpCoder(), mono, timeout);
        // Start must run before any request method, since they all post through client.
        client.RegisterRespCall(ChatProtocolCode.LOGIN_SERVER, LoginResp);
        client.RegisterRespCall(ChatProtocolCode.SEND_MSG, SendResp);
        client.RegisterRespCall(ChatProtocolCode.GET_MSG, GetMsgResp);
    }

    /// <summary>
    /// 因为聊天服务器客户端的接收都是异步的，我们在使用
    /// 聊天服务器客户端之前要注册事件监听器
    /// </summary>
    /// <param name="listener"></param>
    public void SetListener(IChatListener listener)
    {
        this.listener = listener;

    }

    /// <summary>
    /// 退出的时候，请关闭聊天服务器客户端
    /// </summary>
    public void Close()
    {
        //取消指定协议的回调
        client.UnregisterResCall(ChatProtocolCode.LOGIN_SERVER);
        client.UnregisterResCall(ChatProtocolCode.SEND_MSG);
        client.UnregisterResCall(ChatProtocolCode.GET_MSG);
        this.client = null;
        this.listener = null;
    }
    public static bool VerifyAddr(string newAddr)
    {
        string addrUrl = addr;
        addrUrl = addrUrl.Substring(7);
        addrUrl = addrUrl.Substring(0, addrUrl.IndexOf('/'));
        if (!addrUrl.Equals(newAddr))
        {
            addr = "http://" + newAddr + "/ChatSrv/GServerHttpHandle";
            return false;
        }
        return true;

    }

    /// <summary>
    /// 请求登录
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public void LoginReq(ChatHttpRequest request)
    {
        client.PostAccess(new GHttpRequest(addr, request, null, 0f));
    }

    public void LoginResp(GHttpReactor reactor, object response)
    {
        ChatHttpResponse res = response as ChatHttpResponse;
        // On error or timeout the listener still gets OnLogin with whatever response arrived,
        // which may be null.
        if (!reactor.IsError && !reactor.IsOutTime)
        {
            PBaseResult result = (PBaseResult)res.Get(0);
            if (result.result == 0)
            {
                PLogin login = (PLogin)res.Get(1);
                string newAddr = login.serverAddr;
                if (!VerifyAddr(newAddr))
                {
                    // Re-sends the original request to the rewritten addr; the listener is told
                    // only once a login reply's server matches addr.
                    LoginReq((ChatHttpRequest)(reactor.Request));
                    Debug.Log("reconnection.....");
                }
                else
                {
                    listener.OnLogin(reactor, (ChatHttpResponse)response);
                    Debug.Log("connection succ");
                }
            }
        }
        else
        {
            listener.OnLogin(reactor, (ChatHttpResponse)response);
        }
        // res is null when the response was not a ChatHttpResponse, hence the null check in the
        // log text.
        Debug.Log("LoginResp ProtocolCode: " + reactor.IsOutTime + ": " + ((res != null) ? res.GetProtocolCode() + "" : "null"));
    }

    public void SendReq(ChatHttpRequest request, long playerId)
    {
        Dictionary<string, string> heads = new Dictionary<string, string>();
        // Send and fetch requests carry the player id in a PLAYER_ID header; login requests carry
        // no headers.
        heads.Add("PLAYER_ID", playerId.ToString());

        client.PostAccess(new GHttpRequest(addr, request, heads, 0f));
    }

    public void SendResp(GHttpReactor reactor, object response)
    {
        listener.OnSend(reactor, (ChatHttpResponse)response);
    }

    public void GetMsgReq(ChatHttpRequest request, long playerId)
    {
        Dictionary<string, string> heads = new Dictionary<string, string>();
        heads.Add("PLAYER_ID", playerId.ToString());

        client.PostAccess(new GHttpRequest(addr, request, heads, 0f));
    }

    public void GetMsgResp(GHttpReactor reactor, object response)
    {
        listener.OnReceive(reactor, (ChatHttpResponse)response);
    }

}
