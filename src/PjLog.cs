/*
 * Static helper that sends a message to the Unity console and also appends it as one line to a
 * per-day text file under persistentDataPath in the BattleLog folder.
 */
using System.IO;
using UnityEngine;
using System;

public class PjLog
{
    /// <summary>
    /// 在项目运行对应平台存储目录 (可读写)
    /// </summary>
    public static string LocalPath = Application.persistentDataPath + "//BattleLog//";
    /// <summary>
    /// 日志文件存储txt的名字
    /// </summary>
    public static string logTxtName = "battleLog";

    /// <summary>
    /// 打印log
    /// </summary>
    /// <param name="str"></param>
    public static void Log(string str)
    {
        UnityEngine.Debug.Log(str);
        PersistentLog(str);
    }

    public static void LogError(string str)
    {
        UnityEngine.Debug.LogError(str);
        PersistentLog(str);
    }

    public static void PersistentLog(string str)
    {
        if (!Directory.Exists(LocalPath))
        {
            Directory.CreateDirectory(LocalPath);
        }

        // There is one file per calendar day, named logTxtName followed by the date as yyyy-MM-dd
        // and then .txt.
        string filePath = LocalPath + logTxtName + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
        if (!File.Exists(filePath))
        {
            FileStream mfile = File.Create(filePath);
            mfile.Close();
        }

        // Appending works by reading the whole file, adding the line and rewriting the file, so
        // each call reads back everything already logged that day.
        StreamReader sr = new StreamReader(filePath);
        string strValue = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();

        strValue += str + Environment.NewLine;
        StreamWriter sw = new StreamWriter(filePath);
        sw.Write(strValue);
        sw.Close();
    }


}
