/*
 * Wraps calls into the Lua module ConstantData and converts Lua tables into plain C# collections.
 * TransferTable recurses into nested tables, so the login and server-list callbacks receive
 * dictionaries and lists with no LuaTable left inside.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SimpleFramework;

public class FrConstantAction
{
    public static string GetServerAddress()
    {
        object[] paramArray = Util.CallMethod("ConstantData", "getServerAddress");
        return (string)paramArray[0];
    }

    public static void UpdateRoleInfo(string gameid, string uid, int serverid, string content)
    {
        Util.CallMethod("ConstantData", "uploadRoleInfo", gameid, uid, serverid, content);
    }

    public static void InitPassword(string deviceId, string pwd)
    {
        Util.CallMethod("ConstantData", "initPassword", deviceId, pwd);
    }

    public static string GetInitPasswordUrl(string deviceId, string pwd)
    {
        object[] paramArray = Util.CallMethod("ConstantData", "GetInitPasswordUrl", deviceId, pwd);
        return (string)paramArray[0];
    }

    /// <summary>
    /// Entries with string keys go to a dictionary and all others to a list, in key order. If any
    /// string key exists the dictionary is returned and the list entries are dropped. An empty
    /// table yields null.
    /// </summary>
    public static object TransferTable(LuaTable table)
    {
        Dictionary<String, object> ht = new Dictionary<String, object>();
        List<object> list = new List<object>();
        foreach (object obj in table.Keys)
        {
            object paramValue = table[obj];
            if (paramValue is LuaTable)
            {
                paramValue = TransferTable((LuaTable)paramValue);
            }
            if (obj is string)
            {
                if (paramValue is double)
                {
                    // Lua numbers arrive as double. An integral one such as 42.0 becomes int 42,
                    // while 2.5 stays double. List entries are not converted this way.
                    if ((double)paramValue == (int)(double)paramValue)
                    {
                        paramValue = (int)(double)paramValue;
                    }
                }
                ht.Add((string)obj, paramValue);
            }
            else
            {
                list.Add(paramValue);
            }
        }
        if (ht.Count > 0)
        {
            return ht;
        }
        if (list.Count > 0)
        {
            return list;
        }
        return null;
    }
}
