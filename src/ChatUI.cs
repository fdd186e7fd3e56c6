/*
 * Drives a Unity chat panel: it logs one fixed player into one fixed channel through ChatNetwork,
 * sends typed text and polls for new messages. Button handlers build ChatHttpRequest objects from
 * protocol records, and results come back through the IChatListener callbacks OnLogin, OnSend and
 * OnReceive. The isLogin flag, set by a successful OnLogin, gates the ten-second poll in Update.
 * Sent text is echoed locally, and incoming messages from the local player id are skipped.
 */
using UnityEngine;
using g.net;
using com.tellaren.protocol;
using g.utils;
using System.Collections.Generic;
using System.Text;
using g.http;
using UnityEngine.UI;

public class ChatUI : MonoBehaviour, IChatListener
{

    public GameObject loginBtn;
    public InputField inputField;

    public Text templateText;
    public GameObject template;

    public Button sendBtn;
    public GridLayoutGroup textList;

    /// <summary>
    /// OnLoginBtn clears it, so polling pauses until OnLogin reports success.
    /// </summary>
    private bool isLogin = false;

    /// <summary>
    /// Time.time of the last poll; Time.time is scaled by timeScale, so a slowed game polls less
    /// often in real time.
    /// </summary>
    private float lastTime;

    private bool exit = false;

    void Awake ()
    {
        // Keeps this listener alive across scene loads.
        DontDestroyOnLoad (this);
        ChatNetwork.GetInstance ().Start (this, 30f);
        ChatNetwork.GetInstance ().SetListener (this);
        // Chat controls stay hidden until OnLogin shows them.
        inputField.gameObject.SetActive (false);
        template.SetActive (false);
        sendBtn.gameObject.SetActive (false);
    }

    // Use this for initialization
    void Start ()
    {
        lastTime = Time.time;
    }

    void Destroy ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
        if (isLogin == true) {
            // Example: with lastTime 3.0, a frame at 13.2 sends a poll and moves lastTime to 13.2.
            if (Time.time - lastTime > 10.0f) {
                lastTime = Time.time;
                Debug.Log ("Time.time= " + Time.time + " lastTime: " + lastTime + " time scale: " + Time.timeScale);
                ChatHttpRequest http = ChatHttpRequest.Build (2002);
                PChatChannel channel = new PChatChannel ();
                channel.channelId = "20";
                channel.channelType = 1;
                channel.serverId = 107001;
                http.addPram (channel);
                ChatNetwork.GetInstance ().GetMsgReq (http, 1001);
            }
        }
    }
		
    public void OnLoginBtn ()
    {
        isLogin = false;
        ChatHttpRequest chatreq = ChatHttpRequest.Build (2000);
        PChatChannel channel = new PChatChannel ();
        channel.channelId = "20";
        channel.channelType = 1;
        channel.serverId = 107001;
        chatreq.addPram (channel);
        PLogin login = new PLogin ();
        login.playerId = 1001;
        // Only playerId is set, so only that PLogin field is marked and sent.
        chatreq.addPram (login);

        ChatNetwork.GetInstance ().LoginReq (chatreq);
    }

    public void OnSendBtn ()
    {
        ChatHttpRequest reqsend = ChatHttpRequest.Build (2001);
        PChatChannel channel = new PChatChannel ();
        channel.channelId = "20";
        channel.channelType = 1;
        channel.serverId = 107001;
        reqsend.addPram (channel);

        PChatMessage sendMsg = new PChatMessage ();
        // Sender and receiver each hold one int written by GByteBuf; OnReceive reads sender back
        // with ReadInt.
        GByteBuf buf = new GByteBuf ();
        buf.WriteInt (1001);//player id
        sendMsg.sender = buf.GetBytes ();
        buf = new GByteBuf ();
        buf.WriteInt (1002);
        sendMsg.receiver = buf.GetBytes ();
        // Content is UTF-8 bytes, decoded the same way in OnReceive.
        sendMsg.content = Encoding.UTF8.GetBytes (inputField.text);
        reqsend.addPram (sendMsg);

        ChatNetwork.GetInstance ().SendReq (reqsend, 1001);
    }
        
    public void OnLogin (GHttpReactor reactor, ChatHttpResponse response)
    {
        if (reactor.IsError || reactor.IsOutTime) {
            Debug.Log ("login failed...");
        } else {
            isLogin = true;
            loginBtn.SetActive (false);
            inputField.gameObject.SetActive (true);
            sendBtn.gameObject.SetActive (true);
        }
    }

    public void OnSend (GHttpReactor reactor, ChatHttpResponse response)
    {
        if (!reactor.IsError && !reactor.IsOutTime) {
            // The echoed text is whatever inputField holds when the reply arrives; the field is
            // then cleared.
            GameObject go = Instantiate (templateText.gameObject);
            Text txt = go.GetComponent<Text> ();
            txt.text = inputField.text;
            txt.transform.parent = textList.transform;
            inputField.text = string.Empty;
        }
        Debug.Log ("SendResp " + "ProtocolCode: " + reactor.IsOutTime + ": " + ((response != null) ? (response.GetProtocolCode () + "") : ("null")));
    }

    public void OnReceive (GHttpReactor reactor, ChatHttpResponse response)
    {
        ChatHttpResponse srcRes = response;
        if (!reactor.IsError && !reactor.IsOutTime) {
            // Parameter index 1 of the response holds the message list; a null list shows nothing.
            List<PChatMessage> list = response.GetParamList<PChatMessage> (1);
            if (list != null) {
                foreach (var pMsg in list) {
                    GByteBuf buf = new GByteBuf (pMsg.sender);
                    int playerId = buf.ReadInt ();
                    Debug.Log ("playerId = " + playerId);
                    // Skips messages sent as 1001, the id this client sends with, since OnSend
                    // already echoed them.
                    if (playerId == 1001) {
                        continue;
                    }
                    GameObject go = Instantiate (templateText.gameObject);
                    Text txt = go.GetComponent<Text> ();
                    txt.text = Encoding.UTF8.GetString (pMsg.content);
                    txt.transform.parent = textList.transform;
                }
            }

        }
        Debug.Log ("GetMsgResp " + "ProtocolCode: " + reactor.IsOutTime + ": " + ((srcRes != null) ? (srcRes.GetProtocolCode () + "") : ("null")));
    }
	
}
