/*
 * Writes error and exception log messages to a timestamped file under persistentDataPath while
 * isDebug is on. Start keeps the object across scene loads, hooks Unity's log callback and builds
 * the file name. HandleLog keeps only Error or Exception messages whose text contains
 * "Exception:", then appends the message and its stack trace through a writer opened on first use
 * and flushed after each entry.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

public class OutLog : MonoBehaviour
{
    public bool isDebug;
    private List<string> m_LogList = new List<string>();
    private string m_LogFileName;
    private StreamWriter m_Write;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Application.logMessageReceived += HandleLog;
        DateTime time = System.DateTime.Now;
        // In this format "hh" is the 12-hour clock, so 1 AM and 1 PM give the same hour digits.
        m_LogFileName = Application.persistentDataPath + "/" + time.ToString("yyyyMMddhhmmss") + "Log.txt";
    }

    void HandleLog(string logString,string statckTrace,LogType type)
    {
        if (isDebug)
        {
            if (type == LogType.Error || type == LogType.Exception)
            {
                if (logString.Contains("Exception:"))
                {
                    m_LogList.Add(logString);
                    m_LogList.Add(statckTrace);

                    // The writer is opened in append mode and reused for later entries. Messages
                    // logged before Start subscribes are never seen.
                    if (null == m_Write)
                        m_Write = new StreamWriter(m_LogFileName, true, Encoding.UTF8);

                    foreach (var log in m_LogList)
                        m_Write.WriteLine(log);

                    m_Write.Flush();
                    m_LogList.Clear();
                }
            }
        }       
    }
}
