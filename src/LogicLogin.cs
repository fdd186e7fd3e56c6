/*
 * Connects the login helper to the game. OnCreate launches FrLoginHelper with this object as the
 * listener, and OnDestroy clears the helper again. The Get methods answer the helper with values
 * from ConstantData. OnLoginSuccessfully passes the account id to the ILoginHandler given to the
 * constructor. OnLaunchOtherPlatform authenticates with a social platform and reports the outcome
 * back to the helper.
 */
using Libra;
using Libra.Unity;
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public class LogicLogin : LIBUIObj, IFrLoginListener
{
    public interface ILoginHandler
    {
        void OnLoginFinish(string uid);
    }
    private ILoginHandler m_Handler;

    /// <summary>
    /// Read only in OnCreate, so it must be set before the object is activated. Defaults to true.
    /// </summary>
    private bool m_IgnoreWhenAccountExist = true;

    public LogicLogin(ILoginHandler handler)
    {
        m_Handler = handler;
    }

    public void SetIgnoreWhenAccountExist(bool value)
    {
        m_IgnoreWhenAccountExist = value;
    }

    protected override void OnCreate()
    {
        base.OnCreate();

        FrLoginHelper.Init();
        FrLoginHelper.Launch(this, m_IgnoreWhenAccountExist);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        FrLoginHelper.Clear();
    }
    /// <summary>
    /// Requires the keys id, name, otherId, deviceId, email, roleInfo and serverId; indexing a
    /// missing key throws before the handler is called. roleInfo must be null or a
    /// List&lt;object&gt; of Dictionary&lt;string, object&gt;, or the casts throw.
    /// </summary>
    public void OnLoginSuccessfully(Dictionary<string, System.Object> dic)
    {
        Debug.Log("xxxxxxxxxxxxxxxxxxxx "+FrConstantAction.GetServerAddress());
        string uid = (string)dic["id"];
        Debug.Log("============== name " + dic["name"]);
        Debug.Log("============== otherId " + dic["otherId"]);
        Debug.Log("============== deviceId " + dic["deviceId"]);
        Debug.Log("============== id " + dic["id"]);
        Debug.Log("============== email " + dic["email"]);
        Debug.Log("============== roleInfo " + dic["roleInfo"]);
        List<object> roleInfoList = (List<object>)dic["roleInfo"];
        if (roleInfoList != null)
        {
            foreach (object dicInfo in roleInfoList)
            {
                Dictionary<string, object> info = (Dictionary<string, object>)dicInfo;

                foreach (KeyValuePair<string, object> keypair in info)
                {
                    Debug.Log(" roleInfo roleInfo " + keypair.Key);
                    Debug.Log(" roleInfo roleInfo22 " + keypair.Value);
                }
            }
        }
        Debug.Log("============== roleInfo " + dic["roleInfo"]);
        Debug.Log("============== serverId " + dic["serverId"]);
        m_Handler.OnLoginFinish(uid);
    }

    public string GetGameId()
    {
        return ConstantData.GameID;
    }
    public string GetModel()
    {
        return ConstantData.DeviceModel;
    }
    public string GetOSVer()
    {
        return ConstantData.DeviceOSVer;
    }
    public string GetDeviceId()
    {
        return ConstantData.DeviceId;
    }
    public string GetOSP()
    {
        return ConstantData.OSP;

    }
    public string GetDataPath()
    {
        return ConstantData.DocummentPath;
    }

    public void OnLaunchOtherPlatform(string platformName)
    {
        // A resultId of 0 means success. Any other value reports status 1 with empty platform and
        // data strings.
        SocialHelper.AuthenticateSocialPlatform((int resultId, string userId) =>
        {
            if (resultId == 0)
            {
                string gc = userId;
                // The md5 field is MD5Utils.MD5 of the user id followed by a fixed suffix.
                string md5 = gc + "GC_SALT_PLACEHOLDER";
                md5 = MD5Utils.MD5(md5);

                string data = "{\"gcid\":\"" + gc + "\", \"md5\":\"" + md5 + "\"}";

				byte[] bytes = Encoding.UTF8.GetBytes(data);

                // Sends status 0, the platform name, and Base64 of the UTF-8 JSON carrying gcid
                // and md5.
                FrLoginHelper.NotifyOtherPlatformData(0, platformName,
                                Convert.ToBase64String(bytes));
            }
            else
            {
                FrLoginHelper.NotifyOtherPlatformData(1,
                                                       string.Empty,
                                                       string.Empty);
            }
        });
    }
}
