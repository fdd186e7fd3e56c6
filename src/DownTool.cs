/*
 * Downloads a URL into a local file, resumes a partial download, and exposes progress through
 * fields that callers poll. HttpDown runs synchronously over HTTP. It first asks
 * GetFileContentLength for the total size, then requests only the missing byte range and appends
 * it. If the server ignores the range, it rewrites the file from the start. FileDown does the same
 * for file-scheme URLs as a Unity coroutine: it skips bytes already written in the source stream
 * and yields after each chunk. Both fill MaxSize, UpdatedSize, RValue, IsDone and isCorrectlyOver,
 * which together tell progress, completion and success apart.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DownTool
{
    private string filePath;
    private string url;
    private long downBytes;
    private FileStream fs;
    private int maxSize;
    private int updatedSize;
    private bool isDone;
    /// <summary>
    /// True only when the file's final length equals the expected size, or when HttpDown finds the
    /// file already complete; IsDone alone also becomes true after a failed run.
    /// </summary>
    public bool isCorrectlyOver;
    /// <summary>
    /// Becomes "ok" after a download whose length matches, otherwise "written,expected" such as
    /// "400,1000"; the already-complete exit in HttpDown also uses the second form, e.g.
    /// "1000,1000".
    /// </summary>
    private string rValue = string.Empty;

    /// <summary>
    ///
    /// </summary>
    /// <param name="FilePath">全路径</param>
    /// <param name="Url">URL路径</param>
    public DownTool(string FilePath, string Url)
    {
        filePath = FilePath;
        url = Url;
        // File.OpenWrite opens or creates the file without truncating it, so a partial download
        // keeps its bytes and updatedSize starts at their count, or 0 for a new file.
        fs = File.OpenWrite(FilePath);
        updatedSize = (int)fs.Length;
        fs.Close();
    }

    public int MaxSize
    {
        get
        {
            return maxSize;
        }
    }

    public int UpdatedSize
    {
        get
        {
            return updatedSize;
        }
    }
    public string RValue
    {
        get
        {
            return rValue;
        }
    }

    public bool IsDone
    {
        get
        {
            return isDone;
        }
    }

    public void HttpDown()
    {
        isDone = false;
        isCorrectlyOver = false;

        // This is a separate request; if it fails, the size becomes 0 and the download still runs
        // from the existing file, but with no size to match it does not count as complete.
        long mFileSize = GetFileContentLength(url);
        maxSize = (int)mFileSize;

        //创建下载路径
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        HttpWebResponse response = null;

        Stream rs = null;
        FileStream fs = null;
        try
        {
            UnityEngine.Debug.LogError("maxSize:" + maxSize);

            request.KeepAlive = false;
            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 5.1; rv:19.0) Gecko/20100101 Firefox/19.0";
            request.ServicePoint.Expect100Continue = false;
            request.Timeout = 180000;
            request.ReadWriteTimeout = 16000;

            // This is a static ServicePointManager setting, so it applies to every later
            // connection in the process, not just this request.
            ServicePointManager.DefaultConnectionLimit = 150;//最大连接数

            long lStartPos = 0;
            //如果不存在，新建文件

            if (File.Exists(filePath))
            {
                fs = File.OpenWrite(filePath);
                lStartPos = fs.Length;

                //如果结尾
                if (mFileSize > 0 && mFileSize - lStartPos <= 0)
                {
                    UnityEngine.Debug.Log("已下载");
                    isDone = true;
                    isCorrectlyOver = true;
                    // Early exit when the local file is at least as long as the reported size; it
                    // sets its own result and returns before the shared cleanup at the end of the
                    // method.
                    rValue = fs.Length.ToString() + "," + mFileSize.ToString();
                    UnityEngine.Debug.Log("write " + fs.Length + "," + mFileSize);
                    fs.Close();
                    return;
                }

                // OpenWrite leaves the position at 0, so seeking by the file length from Current
                // lands at the end and new bytes are appended.
                fs.Seek(lStartPos, SeekOrigin.Current); //移动文件流中的当前指针
                UnityEngine.Debug.Log("打开本地文件：" + fs.Name + " 大小：" + fs.Length);

            }
            else
            {
                fs = new FileStream(filePath, FileMode.Create);
                UnityEngine.Debug.Log("新建本地文件：" + fs.Name);
            }

            if (lStartPos >= 0)
            {
                // Requests only bytes from lStartPos onward. Without a Content-Range header the
                // server sends the whole file, so the existing bytes are dropped first below.
                request.AddRange((int)lStartPos);//设置Range值
            }


            //向服务器请求，获得服务器的回应数据流
            response = (HttpWebResponse)request.GetResponse();
            rs = response.GetResponseStream();
            byte[] nbytes = new byte[16384];
            int nReadSize = 0;

            UnityEngine.Debug.Log(response.Headers);
            if (response.Headers["Content-Range"] == null)
            {
                UnityEngine.Debug.LogError("Content-Range值为空，说明服务器不支持Range属性");
                // Truncating and rewinding makes the full-body response start at offset 0;
                // otherwise it would be appended after the old bytes and the final length check
                // would fail.
                fs.SetLength(0);
                fs.Seek(0, SeekOrigin.Begin);
            }
            nReadSize = rs.Read(nbytes, 0, nbytes.Length);
            UnityEngine.Debug.Log("nReadSize：" + nReadSize);

            UnityEngine.Debug.Log("开始写入本地,本地文件大小：" + fs.Length);

            // Each pass writes the chunk read last, then reads the next one; Read returns 0 only
            // at end of stream, which ends the loop, and updatedSize follows the file length after
            // every write.
            while (nReadSize > 0)
            {
                fs.Write(nbytes, 0, nReadSize);
                nReadSize = rs.Read(nbytes, 0, nbytes.Length);
                updatedSize = (int)fs.Length;
            }

            // Example: the reported size is 1000 and 400 bytes are on disk; the server honours the
            // range and sends 600, so the length becomes 1000 and the result is "ok". A size of 0
            // or -1 from a failed or header-less size query never matches.
            if (mFileSize == fs.Length)
            {
                rValue = "ok";
                updatedSize = (int)fs.Length;
                isCorrectlyOver = true;
                UnityEngine.Debug.Log("write ok");
            }
            else
            {
                rValue = fs.Length.ToString() + "," + mFileSize.ToString();
                UnityEngine.Debug.Log("write " + fs.Length + "," + mFileSize);
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError(ex);
        }
        // Cleanup runs after the catch, so a caught exception still closes the streams, aborts the
        // request and reaches isDone = true with isCorrectlyOver left false.
        if (rs != null)
        {
            rs.Close();
            rs = null;
        }
        if (response != null)
        {
            response.Close();
            response = null;
        }
        if (request != null)
        {
            request.Abort();
            request = null;
        }
        if (fs != null)
        {
            fs.Close();
            fs = null;
        }
        System.GC.Collect();
        isDone = true;
    }

    /// <summary>
    /// Coroutine variant for file-scheme URLs. One request reads the length and a second reads the
    /// content, and it advances by at most one 8192-byte chunk per resume. Unlike HttpDown, it
    /// writes through the fs field.
    /// </summary>
    public IEnumerator FileDown()
    {
        isDone = false;
        UnityEngine.Debug.Log("Down is file");
        FileWebRequest requestGetCount = null;
        FileWebRequest request = null;
        FileWebResponse response = null;
        FileWebResponse responseCount = null;
        long countLength = 0;

        requestGetCount = (FileWebRequest)FileWebRequest.Create(url);
        responseCount = (FileWebResponse)requestGetCount.GetResponse();
        countLength = responseCount.ContentLength;
        // ContentLength of the file response is the source size that the final comparison checks
        // against.
        maxSize = (int)countLength;

        UnityEngine.Debug.Log("maxSize:" + maxSize);
        long lStartPos = 0;
        //如果文件存在
        if (File.Exists(filePath))
        {
            fs = File.OpenWrite(filePath);
            lStartPos = fs.Length;
            if (fs.Length >= countLength)
            {
                UnityEngine.Debug.Log(filePath + "已下载完成!无需下载！");
                yield return false;
            }

            fs.Seek(lStartPos, SeekOrigin.Current); //移动文件流中的当前指针
        }
        else
        {
            fs = new FileStream(filePath, FileMode.Create);
        }
        request = (FileWebRequest)FileWebRequest.Create(url);
        response = (FileWebResponse)request.GetResponse();
        Stream rs = response.GetResponseStream();

        // Resuming works by seeking the source stream past the bytes already on disk, so the read
        // continues at the same offset the local file was seeked to.
        rs.Seek(lStartPos, SeekOrigin.Current);

        byte[] rBytes = new byte[8192];
        int rReadSize = 0;
        rReadSize = rs.Read(rBytes, 0, 8192);
        while (rReadSize > 0)
        {
            fs.Write(rBytes, 0, rReadSize);
            rReadSize = rs.Read(rBytes, 0, 8192);
            downBytes = downBytes + rReadSize;
            updatedSize = (int)fs.Length;

            UnityEngine.Debug.Log(filePath + "已下载：" + (((float)fs.Length) / countLength) * 100f + "%");
            // Yielding after each chunk spreads the copy across frames, so MaxSize and UpdatedSize
            // can be read between steps.
            yield return 0;
        }

        rs.Close();
        UnityEngine.Debug.Log("修改或新增：" + filePath);

        // The same success rule as HttpDown: "ok" only when the local length equals the source
        // length, otherwise "written,expected".
        if (countLength == fs.Length)
        {
            rValue = "ok";
            isCorrectlyOver = true;
        }
        else
        {
            rValue = fs.Length.ToString() + "," + countLength.ToString();
        }

        fs.Close();
        response.Close();
        responseCount.Close();
        isDone = true;
    }

    /// <summary>
    /// Returns the Content-Length reported for url, or 0 when any exception occurs.
    /// WebResponse.ContentLength is -1 when the header is absent. The request uses the default GET
    /// method and is aborted right after the headers arrive.
    /// </summary>
    public static long GetFileContentLength(string url)
    {
        HttpWebRequest webReq = null;
        WebResponse webRes = null;
        long len = 0;

        try
        {
            //创建下载路径
            webReq = (HttpWebRequest)WebRequest.Create(url);
            webReq.Timeout = 3600000;
            webRes = webReq.GetResponse();

            len = webRes.ContentLength;
            webReq.Abort();
            webRes.Close();
            return len;
        }
        catch (Exception)
        {
            if (webReq != null)
            {
                webReq.Abort();
            }
            if (webRes != null)
            {
                webRes.Close();
            }
            return 0;
        }
    }
}
