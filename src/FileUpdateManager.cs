/*
 * Drives a resource update through a single updater object: Init instantiates the UpLoad prefab,
 * takes its FileUpdate component and hands it the server URL and local paths built under
 * persistentDataPath, then StartUpdate tells the component to begin. The manager is a lazily
 * created singleton that keeps the URL and folder names from the last Init. The restart methods
 * use them to destroy the current updater, optionally delete downloaded or version files, and
 * rebuild it with the same settings. The getters relay progress and state fields from the
 * component for UI polling. Init must run before StartUpdate or any restart, since those use the
 * component directly.
 */
using UnityEngine;

public class FileUpdateManager
{

    /// <summary>
    /// Stored by Init so RestartWhenMistake, GoOnUpdate and RestartUncompress can rebuild the
    /// updater without the caller passing the URL again.
    /// </summary>
    private string severUrl;
    private string _downLoadFolder;
    private string _uncompressFolder; //每个包的解压目录
    protected static FileUpdateManager instance;               //保证该类的单例
    protected GameObject upLoadObj;                            //upLoad预设实例
    protected FileUpdate fileUpdateScript;                     //挂载在该对象上的脚本

    /// <summary>   
    /// 静态方法返回该类对象   
    /// </summary>   
    /// <returns>该类的对象</returns>   
    public static FileUpdateManager GetInstance()
    {
        // The instance is created on first call and has no updater object until Init runs.
        if (instance == null)
        {
            instance = new FileUpdateManager();
        }
        return instance;
    }

    //开始更新
    public void StartUpdate()
    {
        // Needs a prior Init; before it, fileUpdateScript is null and this call throws.
        fileUpdateScript.StartAllUpdate();
    }

    public void RestartWhenMistake()
    {
        // Same as Restart, but with the URL from the last Init.
        Restart(severUrl);
    }

    public void Restart(string url)
    {
        Debug.LogError("delete!!!!");
        // Deleting the download folder forces every package to be fetched again. It is skipped if
        // the folder does not exist yet.
        if (System.IO.Directory.Exists(fileUpdateScript.LOCAL_PATH))
            System.IO.Directory.Delete(fileUpdateScript.LOCAL_PATH, true);
        // File.Delete does not throw when the file is missing, so this also works on a first run.
        System.IO.File.Delete(fileUpdateScript.LOCAL_UNCOMPRESS_PATH + fileUpdateScript.PART_VERSION_FILE);
        // The old instance is removed at once, before Init creates a new one, so two updaters
        // never run side by side.
        GameObject.DestroyImmediate(upLoadObj);
        Init(url, _downLoadFolder, _uncompressFolder);
        StartUpdate();
    }

    /// <summary>
    /// Deletes nothing on disk, only rebuilds the updater with the last URL and folders.
    /// </summary>
    public void GoOnUpdate()
    {
        GameObject.DestroyImmediate(upLoadObj);
        Init(severUrl, _downLoadFolder, _uncompressFolder);
        StartUpdate();
    }

    /// <summary>
    /// Keeps the downloaded packages and removes only the version file.
    /// </summary>
    public void RestartUncompress()
    {
        GameObject.DestroyImmediate(upLoadObj);
        System.IO.File.Delete(fileUpdateScript.LOCAL_UNCOMPRESS_PATH + fileUpdateScript.PART_VERSION_FILE);


        Init(severUrl, _downLoadFolder, _uncompressFolder);
        StartUpdate();
    }



    public void Init(string url, string downLoadFolder = "downloads", string uncompressFolder = "")
    {
        severUrl = url;
        _downLoadFolder = downLoadFolder;
        _uncompressFolder = uncompressFolder;

        upLoadObj = GameObject.Instantiate(Resources.Load("UpLoad/UpLoadObj")) as GameObject;//创建UpLoad预设实例
        fileUpdateScript = upLoadObj.GetComponent<FileUpdate>();//得到挂载在对象上的脚本

        fileUpdateScript.SERVER_URL = severUrl;
        Debug.Log("server url:" + fileUpdateScript.SERVER_URL);


        fileUpdateScript.LOCAL_URL = "file://" + Application.persistentDataPath + "/" + downLoadFolder + "/";
        fileUpdateScript.LOCAL_PATH = Application.persistentDataPath + "/" + downLoadFolder + "/";
        // No slash is inserted between persistentDataPath and uncompressFolder, unlike the
        // download paths above.
        fileUpdateScript.LOCAL_UNCOMPRESS_PATH = Application.persistentDataPath + "/" + uncompressFolder;
    }

    /// <summary>
    /// The getters below that test fileUpdateScript return false or -1 before Init or after
    /// DestroyObj, so -1 tells "no updater" apart from a real count of 0.
    /// </summary>
    public bool GetIsNetBroken()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.noNet;
        }

        return false;
    }

    public int GetNeedUploadNum()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.NeedUpdateNum;
        }
        return -1;//返回需要下载的资源数目
    }

    public int GetNowDownedNum()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.NowUpdateNum;
        }

        return -1; //返回当前下载资源数量        
    }

    public long GetNowDownSize()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.NowDownedSize;
        }
        return -1;//返回当前下载的大小(进度条)
    }

    public long GetDownSpeed()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.outSpeed;
        }

        return -1; //返回当前下载速度        
    }

    public long GetNeedDownSize()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.NeedDownedSize;
        }
        return -1;//返回需要下载的总大小(进度条)
    }

    public long GetNeedUncompressSize()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.NeedUncompressSize;
        }
        return -1;//待解压的所有资源大小
    }

    public string GetNowUncompressName()
    {

        return fileUpdateScript.uncompressFileName;//返回当前解压的资源名称

    }

    public bool GetIsUncompressing()
    {//正在解压资源
        if (fileUpdateScript != null)
        {
            // Reads the same field as GetUncompressIsStart, so both always return the same value.
            return fileUpdateScript.uncompressIsStart;
        }
        return false;

    }

    public bool GetDownIsDone()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.downIsDone;
        }


        return false;//自动升级是否完成
    }

    public bool GetunCompressIsDone()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.uncompressIsDone;
        }

        return false;  //解压是否完成
    }

    //比较的是版本号,等待第一次自动升级完成才调用--里面写死了自动下载
    public bool IsNeedUpload()
    {
        if (fileUpdateScript != null)
        {
            return fileUpdateScript.isNeedUpLoad;
        }
        return false;
    }

    //是否需要第二次自动解压--在第一次升级完成的时候就可以调用
    public bool IsNeedUncompress()
    {
        if (fileUpdateScript != null)
        {
            return fileUpdateScript.isNeedUncompress;
        }
        return false;//判断本地是否有部分版本文件，如果有，则解压这里面的zip包
    }

    //返回第二次解压是否开始
    public bool GetUncompressIsStart()
    {

        if (fileUpdateScript != null)
        {
            return fileUpdateScript.uncompressIsStart;
        }

        return false;

    }

    public void DestroyObj()
    {

        GameObject.Destroy(upLoadObj);
        // Destroy takes effect later in the frame, but clearing the references now makes the
        // getters fall back at once.
        upLoadObj = null;
        fileUpdateScript = null;

    }

    //用来判断评审服和正式服是否需要重新加载资源
    private bool IsSameAssetsUrl(string assetsUrl)
    {
        // Returns true only when the stored text equals assetsUrl. Otherwise the file is created
        // or overwritten with assetsUrl, so a second call with the same URL returns true.
        string str = Application.persistentDataPath + "/AssetsUrl.txt";
        if (System.IO.File.Exists(str))
        {
            System.IO.FileStream fs = System.IO.File.Open(str, System.IO.FileMode.Open);
            int length = (int)fs.Length;
            byte[] bytes = new byte[length];
            int size = fs.Read(bytes, 0, length);
            string oldAssetUrl = System.Text.Encoding.UTF8.GetString(bytes);
            fs.Close();
            if (oldAssetUrl == assetsUrl)
            {
                return true;
            }
            else
            {
                byte[] assetsBytes = System.Text.Encoding.UTF8.GetBytes(assetsUrl);
                // FileMode.Create truncates the old contents before the new URL is written.
                fs = System.IO.File.Open(str, System.IO.FileMode.Create);
                fs.Write(assetsBytes, 0, assetsBytes.Length);
                fs.Flush();
                fs.Close();
                return false;
            }
        }
        else
        {
            System.IO.FileStream fs = System.IO.File.Open(str, System.IO.FileMode.Create);
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(assetsUrl);
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();
            return false;

        }
    }

}
