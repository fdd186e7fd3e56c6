/*
 * FILE: LIBFile.cs
 * DESCRIPTION: 文件访问相关操作
 */

using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace Libra.Unity
{
    public class LIBFile
    {
        /// <summary>
        /// Returns the persistent data path plus "/Documents/", creating the folder if needed. The
        /// result ends in a separator, so callers append a file name directly. A failure while
        /// creating the folder is swallowed and the path is still returned.
        /// </summary>
        public static string GetLocalPersistentDataPath()
        {
            string path = Application.persistentDataPath + "/Documents/";
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception)
            {

            }
            return path;
        }

        /// <summary>
        /// name is relative to that folder, for example "save.dat".
        /// </summary>
        public static bool IsPersistentFileExit(string name)
        {
            return IsLocalFileExit(GetLocalPersistentDataPath() + name);
        }

        /// <summary>
        /// 判断本地文件是否存在
        /// </summary>
        /// <param name="path">文件的完整路径(包括路径+ 名称 + 后缀)</param>
        public static bool IsLocalFileExit(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent.
        /// </summary>
        public static void DeleteLocalFile(string path)
        {
            File.Delete(path);
        }

        /// <summary>
        /// The path is rebuilt for each call, so the folder is recreated if it has been removed.
        /// </summary>
        public static void DeletePersistentFile(string name)
        {
            if (File.Exists(GetLocalPersistentDataPath() + name))
            {
                File.Delete(GetLocalPersistentDataPath() + name);
            }
        }

        /// <summary>
        /// 加载Persistent文件
        /// </summary>
        public static byte[] LoadPersistentFile(string fileName)
        {
            return LoadLocalFile(GetLocalPersistentDataPath() + fileName);
        }

        /// <summary>
        /// 同步加载本地文件
        /// </summary>
        public static byte[] LoadLocalFile(string path)
        {
            // Returns the whole file in one Read sized to the stream length, or null when the file
            // does not exist.
            if (IsLocalFileExit(path))
            {
                Stream stream = File.Open(path, FileMode.Open);
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                stream.Close();
                return bytes;
            }
            return null;
        }

        /// <summary>
        /// 同步加载本地文件
        /// </summary>
        /// <param name="path">文件的完整路径</param>
        /// <param name="onRead">完成读取时候的回调,传出来的内容通过BinaryReader进行读取</param>
        /// <returns>是否成功</returns>
        public static bool LoadLocalFile(string path, UnityAction<BinaryReader> onRead)
        {
            // Returns false when the file is missing or when onRead throws, in which case the
            // exception is logged. With a null onRead, an existing file still counts as success.
            // The reader and stream are closed in finally either way.
            bool success = false;
            byte[] bytes = LoadLocalFile(path);
            if (bytes != null)
            {
                MemoryStream stream = null;
                BinaryReader reader = null;
                try
                {
                    stream = new MemoryStream(bytes);
                    reader = new BinaryReader(stream);
                    if (onRead != null)
                    {
                        onRead(reader);
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader = null;
                    }
                    if (stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// 同步加载Persistent文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public static bool LoadPersistentFile(string fileName, UnityAction<BinaryReader> onRead)
        {
            return LoadLocalFile(GetLocalPersistentDataPath() + fileName, onRead);
        }

        /// <summary>
        /// 同步保存本地文件
        /// </summary>
        /// <param name="path">文件路径(不包括文件名)</param>
        public static void SaveLocalFile(string path, string fileName, byte[] content)
        {
            // path is joined to fileName directly, so it must end in a separator, as in "dir/" +
            // "a.bin"; FileMode.Create replaces any existing file.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            Stream stream = null;
            stream = File.Open(path + fileName, FileMode.Create);
            stream.Write(content, 0, content.Length);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// 同步保存本地文件
        /// </summary>
        /// <param name="path">文件路径(不包括文件名)</param>
        public static void SaveLocalFile(string path, string fileName, UnityAction<BinaryWriter> onWrite)
        {
            // The callback writes into memory, and the file is written only after the callback
            // returns. An exception in onWrite is therefore logged and leaves any existing file
            // untouched. A null onWrite writes an empty file.
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            byte[] bytes = null;
            try
            {
                if (onWrite != null)
                {
                    onWrite(writer);
                }
                bytes = stream.ToArray();
                SaveLocalFile(path, fileName, bytes);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
            finally
            {
                writer.Close();
                stream.Close();
                writer = null;
                stream = null;
            }
        }

        /// <summary>
        /// 保存到Persistent文件夹，路径已经拼好
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        public static void SavePersistentFile(string fileName, byte[] content)
        {
            // The persistent folder already ends in a separator, so fileName is a bare name.
            SaveLocalFile(GetLocalPersistentDataPath(), fileName, content);
        }

        public static void SavePersistentFile(string fileName, UnityAction<BinaryWriter> onWrite)
        {
            SaveLocalFile(GetLocalPersistentDataPath(), fileName, onWrite);
        }
    }
}
