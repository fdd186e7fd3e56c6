/*
 * Static key-value store on disk in which each key is a file name under path holding the value's
 * bytes. Setters put the key and payload in the shared static fields fileKey and needSaveData,
 * then Flush hands LIBFile the OnWrite callback, which writes that payload, so both fields must be
 * set before Flush runs. Getters look for a file named exactly path + key and read it back,
 * returning an empty string or null when it is absent. The WithPid variants append the current
 * player's pid to the key, giving each player separate entries.
 */
namespace g.save
{
    using System.IO;
    using UnityEngine.Events;
    using UnityEngine;
    using Libra.Unity;

    public class SaveDataByKeyValue
    {
        /// <summary>
        /// Keys are joined to this by plain concatenation, so the path keeps its trailing slash.
        /// </summary>
        public static string path = Application.persistentDataPath + "/" + "KeyValueData/";
        public static string fileKey = string.Empty;
        public static byte[] needSaveData = null;

        public static void SetSavePath(string newPath)
        {
            path = newPath;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SetString(string key, string value)
        {
            // fileKey and needSaveData are shared statics that Flush and OnWrite read later.
            fileKey = key;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Strings are stored as UTF-8 bytes, and GetString decodes them the same way.
            needSaveData = Code(System.Text.Encoding.UTF8.GetBytes(value));

            Flush();
        }

        public static void SetStringWithPid(string key, string value)
        {
            SetString(key + GetPid(), value);
        }

        public static void SetBytes(string key, byte[] value)
        {
            fileKey = key;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            needSaveData = Code(value);

            Flush();
        }

        public static void SetBytesWithPid(string key, byte[] value)
        {
            SetBytes(key + GetPid(), value);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var strs = Directory.GetFiles(path);
            bool isExist = false;
            string value = string.Empty;
            for (int i = 0; i < strs.Length; ++i)
            {
                // This is an exact, case-sensitive string comparison against the directory
                // listing, so a key differing only in case is treated as absent.
                if (strs[i] == path + key)
                {
                    isExist = true;
                    value = System.Text.Encoding.UTF8.GetString(Decode(LIBFile.LoadLocalFile(path + key)));
                    break;
                }
            }

            if (!isExist)
            {
                value = string.Empty;
            }

            return value;
        }

        public static string GetStringWithPid(string key)
        {
            return GetString(key + GetPid());
        }

        public static byte[] GetBytes(string key)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            var strs = Directory.GetFiles(path);
            bool isExist = false;
            for (int i = 0; i < strs.Length; ++i)
            {
                if (strs[i] == path + key)
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist)
            {
                return Decode(LIBFile.LoadLocalFile(path + key));
            }
            else
            {
                // A missing key gives null here, whereas GetString gives an empty string, where a
                // stored empty string and a missing key look the same.
                return null;
            }
        }

        public static byte[] GetBytesWithPid(string key)
        {
            return GetBytes(key + GetPid());
        }

        private static string GetPid()
        {
            string pid = string.Empty;
            // Concatenates each element of the player's pid, in order, into one suffix for the
            // key.
            for (int i = 0; i < GameData.GetInstance().Player.pid.Length; i++)
            {
                pid += GameData.GetInstance().Player.pid[i];
            }
            return pid;
        }

        /// <summary>
        /// 编码存储得文本
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static byte[] Code(byte[] bytes)
        {
            // Returns its input unchanged, as Decode does, so the files hold the raw bytes.
            return bytes;
        }

        /// <summary>
        /// 解码存储的文本
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static byte[] Decode(byte[] text)
        {
            return text;
        }

        /// <summary>
        /// 写入队列
        /// </summary>
        public static void Flush()
        {
            // Writes whatever payload is currently in needSaveData under fileKey, by way of the
            // OnWrite callback.
            LIBFile.SaveLocalFile(path, fileKey, OnWrite);
        }

        /// <summary>
        /// 删除Key
        /// </summary>
        /// <param name="key"></param>
        public static void DeleteKey(string key)
        {
            // Removes the file for this exact key; WithPid keys must be passed with their suffix
            // already appended.
            LIBFile.DeleteLocalFile(path + key);
        }

        private static void OnWrite(BinaryWriter bw)
        {
            // BinaryWriter writes a byte array as raw bytes with no length prefix, so the file
            // length equals the payload length.
            bw.Write(needSaveData);
            bw.Flush();
        }
    }
}
