/*
 * Downloads a file from a URL and keeps a copy in the persistent folder, reusing that copy on
 * later loads. While a load is pending, loaders are shared per file name through k_UrlDic.
 * StartLoad can first fetch a remote MD5 text file; if it differs from the saved one, the local
 * copies are deleted so the data is fetched again. Callers poll isLoadOk and then read buffer,
 * which stays null if the download fails and there is no local copy.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections.Generic;

namespace Libra.Unity
{
    /// <summary>
    /// Url加载工具类
    /// </summary>
    public class LIBUrl
    {
        /// <summary>
        /// Pending loaders by file name; an entry is removed when its load finishes, successfully
        /// or not.
        /// </summary>
        private static Dictionary<string, LIBUrl> k_UrlDic = new Dictionary<string, LIBUrl>();

        public bool isLoadOk = false;
        public byte[] buffer;

        private string m_Url;
        private string m_FileName;
        private string m_MD5FileName;
        private bool b_StartLoad = false;

        private LIBUrl(string url, string fileName, string md5FileName = "")
        {
            Debug.Log("fileName " + fileName);
            m_Url = url;
            m_FileName = fileName;
            m_MD5FileName = md5FileName;
        }

        /// <summary>
        /// While a loader for fileName is pending, that loader is returned and the url and
        /// md5FileName given here are ignored.
        /// </summary>
        public static LIBUrl Create(string url, string fileName, string md5FileName = "")
        {
            LIBUrl libUrl = null;
            if (k_UrlDic.ContainsKey(fileName))
            {
                libUrl = k_UrlDic[fileName];
            }
            else
            {
                libUrl = new LIBUrl(url, fileName, md5FileName);
                k_UrlDic.Add(fileName, libUrl);
            }
            return libUrl;
        }

        public void StartLoad()
        {
            // Repeat calls on the same instance do nothing.
            if (b_StartLoad)
            {
                return;
            }
            b_StartLoad = true;
            if (string.IsNullOrEmpty(m_MD5FileName))
            {
                _LoadFile();
            }
            else
            {
                Debug.Log("start loadurlMD5Txt " + m_Url + m_MD5FileName);
                LIBWWW.MakeWWW(m_Url + m_MD5FileName, (www) =>
                {
                    string urlMD5Txt = www.text;

                    Debug.Log("urlMD5Txt " + urlMD5Txt);
                    // 本地有MD5文件的情况
                    if (LIBFile.IsPersistentFileExit(m_MD5FileName))
                    {
                        Debug.Log("load local md5 ");
                        byte[] md5Txt = LIBFile.LoadPersistentFile(m_MD5FileName);
                        string localMD5Txt = System.Text.Encoding.UTF8.GetString(md5Txt, 0, md5Txt.Length);
                        // A mismatch deletes both the saved MD5 file and the data file, so
                        // _LoadFile downloads the data again.
                        if (!localMD5Txt.Equals(urlMD5Txt))
                        {
                            Debug.Log("delete local");
                            LIBFile.DeletePersistentFile(m_MD5FileName);
                            LIBFile.DeletePersistentFile(m_FileName);
                        }
                    }

                    // 覆盖 MD5文件
                    Debug.Log("save md5 ");
                    // The remote MD5 text is saved whether or not it changed.
                    LIBFile.SavePersistentFile(m_MD5FileName, System.Text.Encoding.UTF8.GetBytes(urlMD5Txt));
                    // 加载文件
                    _LoadFile();

                }, () =>
                {

                    _LoadFile();
                });
            }
        }

        private void _LoadFile()
        {
            if (LIBFile.IsPersistentFileExit(m_FileName))
            {
                Debug.Log("load local file ");
                buffer = LIBFile.LoadPersistentFile(m_FileName);
                isLoadOk = true;
                k_UrlDic.Remove(m_FileName);
            }
            else
            {
                Debug.Log("load url file " + m_Url + m_FileName);
                LIBWWW.MakeWWW(m_Url + m_FileName, (www) =>
                {
                    Debug.Log("load url file ok");
                    buffer = www.bytes;
                    LIBFile.SavePersistentFile(m_FileName, buffer);
                    isLoadOk = true;
                    k_UrlDic.Remove(m_FileName);
                }, () =>
                {
                    // On this path isLoadOk becomes true while buffer stays null.
                    isLoadOk = true;
                    k_UrlDic.Remove(m_FileName);
                });
            }
        }
    }
}
