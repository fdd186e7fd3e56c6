/*
 * Unpacks a zip archive into a directory as a Unity coroutine, one entry per frame, while tracking
 * bytes written for progress and a per-second speed. A single eagerly created instance holds the
 * shared state: doing and isMistake tell callers whether a run is active or has failed. nowCount
 * grows with each written chunk, and a timer copies speed into outSpeed every second before
 * zeroing it. After a complete run the archive is deleted and its line in the uncompress log is
 * changed from start to ok. An incomplete run leaves the archive and sets isMistake instead.
 */
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Timers;
using UnityEngine;

public class Uncompress
{
    private bool doing;
    private bool isMistake;
    public string nowFileName = string.Empty; //当前进度的名称
    public string LOCAL_UNCOMPRESS_PATH = string.Empty; //解压存储路径
    public string LOCAL_UNCOMPRESS_LOG = "needUncompress.txt";//解压文件名称
    /// <summary>
    /// Reset to 0 at the start of each UncompressZip run and raised by every chunk written.
    /// </summary>
    public long nowCount = 0;//当前进度大小
    public long allCount = 100;//总进度大小
    /// <summary>
    /// Bytes written during the last full second, copied from speed by TimerUp.
    /// </summary>
    public long outSpeed = 0;//xx M/秒 的显示现在的速度
    public long speed = 0; //记录每秒的速度

    private Uncompress()
    {
        doing = false;
        isMistake = false;
    }

    /// <summary>
    /// Created when the class is first used, and the private constructor stops any other instance.
    /// </summary>
    private static readonly Uncompress instance = new Uncompress();

    public static Uncompress getInstance()
    {
        return instance;
    }

    public bool getDoing()
    {
        return doing;
    }

    public bool getIsMistake()
    {
        return isMistake;
    }

    /// <summary>   
    /// 获取指定压缩文件中的条目数量   
    /// </summary>   
    /// <returns>条目数量</returns>   
    private int FileInZipCount(string strAimPath)
    {
        ZipEntry theEntry = null;
        FileStream fs = null;
        ZipFile zipfile = null;

        try
        {

            fs = new FileStream(strAimPath, FileMode.OpenOrCreate);
            zipfile = new ZipFile(fs);

            // Convert.ToInt32 throws above int.MaxValue entries, and the catch then turns that
            // into 0, as for any other failure to open or read the archive.
            long size = zipfile.Count;

            return System.Convert.ToInt32(size);
        }
        catch (System.Exception ex)
        {

            Debug.LogError(ex.ToString());
            return 0;
        }
        finally
        {
            if (zipfile != null)
            {
                if (zipfile.IsUpdating)
                {
                    zipfile.CommitUpdate();
                }

                zipfile.Close();
            }

            if (fs != null)
            {
                fs.Close();
            }

            if (theEntry != null)
            {
                theEntry = null;
            }
        }
    }

    /// <summary>
    /// Elapsed is raised on a thread-pool thread, so speed is reset here while the coroutine keeps
    /// adding to it on the main thread.
    /// </summary>
    private void TimerUp(object sender, ElapsedEventArgs e)
    {

        try
        {
            outSpeed = speed;
            speed = 0;


        }
        catch (System.Exception exp)
        {
            Debug.LogError("执行定时到点事件失败:" + exp.Message);
        }

    }

    public IEnumerator UncompressZip(string sourceFile, string targetDirectory)
    {
        Debug.LogError("sourceFile:" + sourceFile + "   targetDire:" + targetDirectory);
        ZipEntry ze = null;
        ZipInputStream s = null;
        FileStream fs = null;
        int size = 2048;
        int readSize = 0;
        bool finished = false;

        // A new timer is made for each call, so each run has its own Elapsed subscription.
        System.Timers.Timer timerOut = new System.Timers.Timer(1000);//每间隔1000毫秒执行一次定时任务 

        doing = true;
        isMistake = false;

        timerOut.Elapsed += TimerUp; //TimerUp为事件执行函数，参数分别为Object object ,System.Timers.ElapsedEventArgs ，可自动获取 
        timerOut.Enabled = true;
        //目的明确: 0：禁用Timer，1：启动Timer  
        timerOut.Interval = 1000;  //设置每隔1000毫秒执行一次定时任务

        //初始化
        nowCount = 0;
        speed = 0;

        try
        {
            // Entries are read in archive order, and GetNextEntry returns null once the stream is
            // exhausted, which ends the loop.
            s = new ZipInputStream(File.OpenRead(sourceFile));
            while ((ze = s.GetNextEntry()) != null)
            {
                Debug.LogError("ze:" + ze.Name);
                // An entry with a ".." segment could resolve outside targetDirectory, so it is not
                // written at all.
                if (HasParentSegment(ze.Name))
                {
                    Debug.LogWarning("skip entry:" + ze.Name);
                    continue;
                }
                // The paths are joined with no separator, so targetDirectory needs a trailing
                // slash: "P/res/" plus "img/a.png" gives "P/res/img/a.png".
                string strTempDir = targetDirectory + ze.Name;
                string localeFileDir = Path.GetDirectoryName(strTempDir);
                if ((localeFileDir.Length > 0) && (!Directory.Exists(localeFileDir)))
                {
                    Directory.CreateDirectory(localeFileDir);
                }

                // The parent folder was already created above, so a directory entry needs nothing
                // more.
                if (ze.IsDirectory || ze.Name.EndsWith("/"))
                {
                    Debug.LogWarning("global:" + strTempDir);
                    continue;
                }

                fs = new FileStream(strTempDir, FileMode.Create, FileAccess.Write);
                byte[] data = new byte[size];
                while (true)
                {
                    // Copies in 2048-byte chunks until Read returns 0 at the end of the current
                    // entry.
                    readSize = s.Read(data, 0, data.Length);

                    if (readSize > 0)
                    {
                        fs.Write(data, 0, readSize);
                        nowCount += readSize;
                        speed += readSize;
                    }
                    else
                    {
                        break;
                    }
                }
                fs.Close();
                fs = null;
                // Yields once per file, so a large single entry is still written within one frame.
                yield return null;
            }
            finished = true;
        }
        finally
        {
            if (fs != null)
            {
                Debug.LogError("fs " + fs);
                fs.Close();
                fs = null;
            }

            // finished is set only when GetNextEntry ran to the end. Otherwise the loop was left
            // early, or never started, by an exception or by stopping the coroutine, so the archive
            // is kept and flagged instead.
            if (ze != null || !finished)
            {
                Debug.LogError("ze!=null");
                isMistake = true;//解压错误，要删zip包，下次重新下
                ze = null;
            }
            else
            {
                File.Delete(sourceFile);
                //更改txt，start--》ok
                string fileName = sourceFile.Substring(sourceFile.LastIndexOf("/") + 1);
                modifyUncompressTxt(fileName);
                doing = false;
            }
            if (s != null)
            {
                s.Close();
                s = null;
            }
            System.GC.Collect();
            System.GC.Collect(1);
            doing = false;
        }
    }

    private static bool HasParentSegment(string entryName)
    {
        // Both separators count, so "a/../b" and "a\..\b" return true, while "a..b/c" returns
        // false because no segment is exactly "..".
        string[] parts = entryName.Split('/', '\\');
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] == "..")
            {
                return true;
            }
        }
        return false;
    }

    private void modifyUncompressTxt(string zipName)
    {

        //先读取文本
        StreamReader sr = new StreamReader(LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG);

        string allStr = sr.ReadToEnd();
        sr.Close();

        //按行分割
        string[] line = allStr.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < line.Length; i++)
        {

            if (line[i].Length <= 1)
            {//\r或\n，，即 1个字符
                continue;
            }

            // For zipName "pack1.zip", a line "pack1.zip,start" becomes "pack1.zip,ok", and lines
            // for other packages keep their text.
            if (line[i].Contains(zipName + ",start"))
            {
                line[i] = zipName + ",ok";
            }

            line[i] += System.Environment.NewLine;//行结束符
        }
        //把每个改了的都加上去，，
        allStr = string.Concat(line);
        //写入到原来的txt
        StreamWriter sw = new StreamWriter(LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG);

        sw.Write(allStr);
        sw.Close();

    }
}
