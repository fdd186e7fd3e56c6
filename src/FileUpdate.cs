/*
 * Keeps a local folder of zipped resource packs in step with a server. needUpdateAll compares the
 * local and server main version lists, and needUpdatePart does the same for one named part. Both
 * fill the shared maybeNeedFiles queue and packSize table, then call DownLoadNeedFiles. That
 * method takes one file from the queue, writes a start record, downloads it on a background thread
 * and calls itself again from the download callback until the queue is empty. CheckUncompress then
 * unzips the logged packs, and a pack that fails to unzip three times is downloaded again in
 * repair mode. Progress and state fields are public so other components can poll them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Threading;

using System.Timers;

/// <summary>
/// Every method runs on the main thread through coroutines, except TimerUp on a System.Timers
/// thread and HttpDown on the thread DownByTools starts.
/// </summary>
public class FileUpdate : MonoBehaviour {
	/// <summary>
	/// Appended to LOCAL_URL for reading, to LOCAL_PATH for writing and to SERVER_URL for fetching.
	/// </summary>
	public string VERSION_FILE = "versions.txt";
	public string PART_VERSION_FILE = "part_versions.txt";
	[HideInInspector]
	public string LOCAL_URL = string.Empty;
	[HideInInspector]
	public string SERVER_URL = string.Empty;
	[HideInInspector]
	public string LOCAL_PATH = string.Empty;



	[HideInInspector]
	public string LOCAL_UNCOMPRESS_PATH = string.Empty;
	/// <summary>
	/// Gets one "name.zip,start" line for each pack whose download record contained ok;
	/// CheckUncompress unzips each line containing start.
	/// </summary>
	public  string LOCAL_UNCOMPRESS_LOG = "needUncompress.txt";


	/// <summary>
	/// Highest version read from the server list; needUpdatePart starts it at 0.001 instead of
	/// zero.
	/// </summary>
	private float serverCurrentVersion = 0.0f;
	private float localVersionNumber = 0.0f;
	/// <summary>
	/// Download queue of zip names; DownLoadNeedFiles takes index 0, and a failed name is put back
	/// at index 0.
	/// </summary>
	private List<string> maybeNeedFiles = new List<string>();
	private string partName;
	

	/// <summary>
	/// Pack name without .zip mapped to its byte size. Outside repair mode, DownLoadNeedFiles looks
	/// every queued name up here for its start record. Entries are never removed, so only the full
	/// keys are ever overwritten.
	/// </summary>
	private Dictionary<string,int> packSize = new Dictionary<string,int>();
	/// <summary>
	/// Estimated bytes still to fetch, compared with the full package size to choose incremental
	/// packs or one full pack.
	/// </summary>
	private int needUpdateSizes = 0;

	[HideInInspector]
	public bool downIsDone = false;   //是否下载完成
	[HideInInspector]
	public bool uncompressIsStart = false;
	[HideInInspector]
	public bool uncompressIsDone = false;  //是否解压完成

	public bool noNet = false; //无网络

	/// <summary>
	/// Reset to 100 at each full check, then replaced by the DownTool MaxSize once that is
	/// non-zero.
	/// </summary>
	private long needDownedSize = 100;
	public int NeedUpdateNum {
		get{return needUpdateNum; }
	}
	
	public int NowUpdateNum {
		get{return nowUpdateNum; }
	}

	public long NowDownedSize {
		get{return nowDownedSize; }
	}

	public long NeedDownedSize {
		get{return needDownedSize; }
	}

	/// <summary>
	/// Updated from the Uncompress instance only while it is busy with an earlier archive.
	/// </summary>
	private long needUncompressSize=100;

	public long NowUncompressSize {
		get{return nowUncompressSize; }
	}
	
	public long NeedUncompressSize {
		get{return needUncompressSize; }
	}


	private int needUpdateNum;    //需要的更新数
	private int nowUpdateNum;     //现在的下载数


	private long nowDownedSize = 0;      //现在下载量
	private long lastSecondDownedSize = 0;   //上一秒的下载流量

	/// <summary>
	/// Three failures in a row send the pack to a repair download; a success resets it to 0.
	/// </summary>
	private int uncompressMistakeTime = 0;  //解压多次后，依然有解压错误。

	private long nowUncompressSize;

	/// <summary>
	/// Written on the System.Timers thread, not the main thread.
	/// </summary>
	public long outSpeed;   //每秒下载量

	/// <summary>
	/// Reset when a different file fails and while offline, so only consecutive online failures of
	/// one file count.
	/// </summary>
	private int oneFileTryNums;   //同一文件下载失败的次数


////////////
    public string uncompressFileName = string.Empty;

	private  string lastFileName = string.Empty;   //上一次尝试下载出错的文件名（针对于每个文件最多尝试两次）
	/// <summary>
	/// While set, no start or version records are written, and a download is accepted only if its
	/// result contains ok.
	/// </summary>
	private bool isRepair = false;   //当前是否在修复模式中

	public bool isNeedUpLoad = false;   //是否需要更新

	public  bool isNeedUncompress = false;  //是否需要解压
	void Start ()
	{
		Init ();
	}
	
	private void Init()
	{
		noNet = false;
		downIsDone = false;
		maybeNeedFiles.Clear ();
		// An empty LOCAL_PATH makes Remove throw ArgumentOutOfRangeException.
		string path = LOCAL_PATH.Remove (LOCAL_PATH.Length - 1);
		if (!File.Exists (path)) {
			Directory.CreateDirectory (path);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}




	public void StartAllUpdate()
	{
		StartCoroutine(needUpdateAll());
	}


	/// <summary>
	/// Each log line containing start gets up to three unzip attempts. After the third failure, the
	/// pack is queued for repair and the loop stops. DownLoadNeedFiles calls this again once the
	/// repair queue empties.
	/// </summary>
	private IEnumerator CheckUncompress()    //开机检查是否有没解压成功的压缩包
	{
		if(!File.Exists(LOCAL_UNCOMPRESS_PATH+LOCAL_UNCOMPRESS_LOG))
		{
			yield break;
		}

		uncompressIsStart=true;
		StreamReader sr=new StreamReader(LOCAL_UNCOMPRESS_PATH+LOCAL_UNCOMPRESS_LOG);

		string msgs=sr.ReadToEnd();
		sr.Close();
		
		string[ ] items = msgs.Split(new string[ ]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
		
		for(int i=0;i<items.Length;i++)
		{
			if(items[i].Contains("start"))
			{
				isNeedUncompress=true;
				// Log lines read "name.zip,start", so this keeps the zip name with its extension,
				// e.g. 0.090.zip.
				string temp=items[i].Remove(items[i].IndexOf(","));
				uncompressMistakeTime=0;
				
				yield return StartCoroutine(uncompressPackage(LOCAL_PATH+temp,LOCAL_UNCOMPRESS_PATH));
				// uncompressPackage raises the count on failure and zeroes it on success. Counts 1
				// and 2 retry, so there are three attempts in total.
				while(uncompressMistakeTime>0 && uncompressMistakeTime <3)
				{
					yield return StartCoroutine(uncompressPackage(LOCAL_PATH+temp,LOCAL_UNCOMPRESS_PATH));
				}
				if(uncompressMistakeTime>=3)
				{
					maybeNeedFiles.Add(temp);
					isRepair=true;
					downIsDone=false;
					needUpdateNum=maybeNeedFiles.Count;
					nowUpdateNum=0;
					// Only one file is queued, so index 0 is that pack; a name containing part is
					// routed to the part version list.
					if(maybeNeedFiles[0].Contains("part"))
					{
						DownLoadNeedFiles(1,PART_VERSION_FILE);
					}else{
						DownLoadNeedFiles(1,VERSION_FILE);
					}
					break;
				}
			}
		}
		uncompressIsStart=false;
		isNeedUncompress=false;
		// A pack sent to repair leaves the count at 3, so uncompressIsDone waits for the next
		// round.
		if(uncompressMistakeTime==0)
		{
			uncompressIsDone = true;
		}
	}

	/// <summary>
	/// For example, 52000 bytes now after 40000 at the previous tick gives an outSpeed of 12000.
	/// </summary>
	private void TimerUp(System.Object sender, ElapsedEventArgs e)
	{
		try
		{
			outSpeed=nowDownedSize-lastSecondDownedSize;
			lastSecondDownedSize=nowDownedSize;
		}
		catch(Exception o)
		{
			Debug.LogError("执行定时到点事件失败:"+o.Message);
		}
	}

	/// <summary>
	/// Local lines are read as "name,localSize,serverSize" or "name,start,size", and lines
	/// containing ok or current are skipped. Server lines are read as "version=size", newest first.
	/// </summary>
	public IEnumerator needUpdateAll() {  


		// Polls once per frame until any reachability is reported, with noNet set meanwhile.
		while(Application.internetReachability==NetworkReachability.NotReachable)
		{
			noNet=true;
			yield return 0;
		}

		noNet=false;

		System.Timers.Timer t=new System.Timers.Timer(1000);
		t.AutoReset=true;
		t.Enabled=true;
		t.Elapsed+=new ElapsedEventHandler(TimerUp);

		needUpdateNum=0;
		nowUpdateNum=0;
		nowDownedSize=0;
		needDownedSize=100;

		uncompressMistakeTime=0;
		nowUncompressSize=0;
		needUncompressSize=100;

		// fullHalf becomes 1 when an unfinished full pack is listed locally. halfNum counts
		// unfinished local packs, so server packs are queued after them.
		int fullHalf=0;
		int halfNum=0;

		Debug.Log ("in all update!");
		///检查客户端可能需要的资源包
		maybeNeedFiles.Clear ();
		localVersionNumber = 0.0f;
		serverCurrentVersion=0.0f;

		needUpdateSizes=0;
		yield return StartCoroutine(DownLoadFiles(LOCAL_URL + VERSION_FILE, delegate(WWW localVersionFile) {
			Debug.LogError(LOCAL_URL + VERSION_FILE);
			Debug.LogError(localVersionFile.text);
			// A missing or near-empty local list leaves localVersionNumber at 0, so every server
			// version above 0 counts as newer.
			if(localVersionFile.text.Length<5)
			{
				Debug.LogError("no local version");
				return;
			}
			string[ ] items = localVersionFile.text.Split(new string[ ]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string temp in items) {
				if(temp.Contains("current")||temp.Length<3)
				{
					continue;
				}
				if(temp.Contains("ok"))
				{
					continue;
				}
				if(temp.Contains("full"))
				{
					fullHalf=1;
				}
				string fileName=temp.Substring(0,temp.IndexOf(','));    //获取文件名（不含扩展名）
				if(temp.Contains("start"))
				{
					// Remaining bytes are the recorded size minus what is already on disk; e.g.
					// 500000 recorded with 120000 on disk adds 380000. OpenWrite creates an absent
					// file.
					FileStream fs=File.OpenWrite(LOCAL_PATH+fileName+".zip");
					Debug.Log((int.Parse(temp.Substring(temp.LastIndexOf(",")+1))-(int)fs.Length)+"");
					needUpdateSizes+=int.Parse(temp.Substring(temp.LastIndexOf(",")+1))-(int)fs.Length;
					fs.Close();
				}else{
					Debug.Log("add maybelist "+fileName+".zip");
					int serverPackageSize=int.Parse(temp.Substring(temp.LastIndexOf(',')+1));   //服务器的整个包

					// The middle field is the local size and the last field the server size, e.g.
					// 0.085,200,500 adds 300.
					int localRealSize=int.Parse(temp.Substring(temp.IndexOf(',')+1,temp.LastIndexOf(',')-temp.IndexOf(',')-1));

					needUpdateSizes+=serverPackageSize-localRealSize;
				}

				if(!packSize.ContainsKey(fileName))
				{
					Debug.Log("packSize Add:"+fileName);
					packSize.Add(fileName,int.Parse(temp.Substring(temp.LastIndexOf(",")+1)));
				}

				maybeNeedFiles.Add(fileName+".zip");
				halfNum++;
			}
			// Takes the header text after the colon, e.g. current version:0.080 gives 0.080.
			localVersionNumber=float.Parse(items[0].Substring(items[0].IndexOf(':')+1));
		}));

		Debug.Log("......................................."+ localVersionNumber);
	
		///网络上的资源包信息(版本号及大小)
		yield return StartCoroutine(DownLoadFiles(SERVER_URL + VERSION_FILE +"?random="+DateTime.Now.Ticks,delegate(WWW serverVersionFile) {
			Debug.LogError("server Version Path:"+SERVER_URL + VERSION_FILE);
			if(serverVersionFile.text.Length<5)
			{
				Debug.Log(SERVER_URL + VERSION_FILE);
				Debug.Log("server Version txt<5:"+serverVersionFile.text);
				// A near-empty server list hands control back to FileUpdateManager.StartUpdate
				// without queuing anything.
				FileUpdateManager.GetInstance().StartUpdate();  //线上文件问题！
				return;
			}
			Debug.LogError("server Version txt:"+serverVersionFile.text);
			string[ ] items = serverVersionFile.text.Split(new string[ ]{"\n"}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string temp in items) {
				Debug.Log("......:"+temp);
				if(temp.Length>0)           //获取maybelist内的更新后的最新的大小
				{
					if(temp.Contains("full"))
					{
						continue;
					}

					Debug.Log(temp.Substring(0,temp.IndexOf('=')));
					float t=float.Parse(temp.Substring(0,temp.IndexOf('=')));
					serverCurrentVersion=serverCurrentVersion>t?serverCurrentVersion:t;
					if(t > localVersionNumber)
					{
						if(!packSize.ContainsKey(t.ToString("0.000")))
						{
							Debug.Log("packSize Add:"+t.ToString("0.000"));
							packSize.Add(t.ToString("0.000"),int.Parse(temp.Substring(temp.IndexOf('=')+1)));
						}
						needUpdateSizes+=int.Parse(temp.Substring(temp.IndexOf('=')+1));
						maybeNeedFiles.Insert(halfNum,temp.Substring(0,temp.IndexOf('='))+".zip");
					}else
					{
						break;
					}

				}
			}

			// The second-to-last line is read as the full package size.
			int sname=items.Length-2;
			int allSize=int.Parse(items[sname].Substring(items[sname].IndexOf('=')+1));
				
			// A server older than the local copy replaces the queue with the full package.
			if(serverCurrentVersion<localVersionNumber&&!packSize.ContainsKey("full")) //重新获取全新安装数据
			{
				packSize.Add("full",allSize);
				needUpdateSizes=allSize;
				maybeNeedFiles.Clear();
				maybeNeedFiles.Insert(0,"full.zip");
			}

			if(maybeNeedFiles.Count > 0)
			{
				isNeedUpLoad=true;
				Debug.LogError("需要更新");
				if(!packSize.ContainsKey("full"))
				{
					packSize.Add("full",allSize);
				} else {
					packSize["full"]=allSize;
				}
				// Switches to one full download when the incremental bytes exceed the full size
				// (e.g. 700000 against 600000), or when an unfinished full pack exists and the
				// server is newer. A partial full.zip is deleted so the download starts from zero.
				if(allSize < needUpdateSizes || (localVersionNumber<serverCurrentVersion&&fullHalf==1))    //本地解压后的大小小于网络上的所有文件大小总和则下载全包，并且清除本地错误的部分安装
				{
					if(File.Exists(LOCAL_PATH+"full.zip"))
					{
						File.Delete(LOCAL_PATH+"full.zip");
					}

					maybeNeedFiles.Clear();
					maybeNeedFiles.Insert(0,"full.zip");
				}
				needUpdateNum=maybeNeedFiles.Count;
				nowUpdateNum=0;

				DownLoadNeedFiles(maybeNeedFiles.Count,VERSION_FILE);
	
			}
			else
			{
				Debug.Log("无需下载！");
				downIsDone=true;
				// Still unzips anything left in the log from earlier.
				StartCoroutine(CheckUncompress());
			}
		}));
	}

	/// <summary>
	/// Local part lines read "part:version;pack,...". The server part list holds header lines
	/// ending in a colon, one of them containing full, with "part=size" lines under them.
	/// </summary>
	public IEnumerator needUpdatePart(string pName) {  //检查并更新模型包及场景

		partName=pName;
		int downHalf=0;


   		maybeNeedFiles.Clear ();
		needUpdateSizes=0;
		localVersionNumber = 0.0f;

       

   		yield return StartCoroutine(DownLoadFiles(LOCAL_URL + PART_VERSION_FILE, delegate(WWW localPartVersionFile) {

   		string[ ] items = localPartVersionFile.text.Split(new string[ ]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
			if(localPartVersionFile.text.Length<5)
			{
				Debug.Log("no local part version");
				return;
			}
   			// Reads every line of the local part list, the final line included.
   			for(int i=0;i<items.Length;i++)
			{
   			if(items[i].Contains(partName))     //此处版本号获取0.086
   				{
   					// Takes the five characters after the colon, e.g. 0.086.
   					localVersionNumber = float.Parse(items[i].Substring(items[i].IndexOf(":")+1,5));

				if(!items[i].Contains("ok"))
					{
					// The five characters after the semicolon are either a version such as 0.090
					// or full_. full_ is cut to full and marks an unfinished full part pack
					// through downHalf.
					string temp=items[i].Substring(items[i].IndexOf(";")+1,5);
						if(temp.Contains("_"))
						{
							temp=temp.Remove(4);
							downHalf=1;
						}
						if(items[i].Contains("start"))
						{
							FileStream fs=File.OpenWrite(LOCAL_PATH+temp+"_"+partName+".zip");
							needUpdateSizes+=int.Parse(items[i].Substring(items[i].LastIndexOf(",")+1))-(int)fs.Length;
							fs.Close();
						}else{
						int serverPackageSize=int.Parse(items[i].Substring(items[i].LastIndexOf(',')+1));   //服务器的整个包

						int localRealSize=int.Parse(items[i].Substring(items[i].IndexOf(',')+1,items[i].LastIndexOf(',')-items[i].IndexOf(',')-1));

						needUpdateSizes+=serverPackageSize-localRealSize;
						}

						if(!packSize.ContainsKey(temp+"_"+partName))
						{
							Debug.Log("packSize Add:"+temp);
							packSize.Add(temp+"_"+partName,int.Parse(items[i].Substring(items[i].LastIndexOf(',')+1)));
						}
						
						maybeNeedFiles.Add(temp+"_"+partName+".zip");
					}
					// Only the first line naming the part is used.
					break;
				}
			}
		  	Debug.Log("local "+partName+" version:" + localVersionNumber.ToString("0.000"));}));


		///网络上的资源包信息(版本号及大小)
		yield return StartCoroutine(DownLoadFiles(SERVER_URL + PART_VERSION_FILE+"?random="+DateTime.Now.Ticks,delegate(WWW serverPartVersionFile) {
			string[ ] items = serverPartVersionFile.text.Split(new string[ ]{"\n"}, StringSplitOptions.RemoveEmptyEntries);
			int allSize=0;  //模型包大小
			serverCurrentVersion=0.001f;
		
		// The last line is never examined.
		for(int i=0;i<items.Length-1;i++)
		{
			if(items[i].Contains(partName))     //获取一个模型包的最新；每个模型包内的子包；于是是二维的
			{
				// Walks back to the nearest header line, which decides whether the size belongs to
				// the full pack or to a version.
				for(int j=i;j>=0;j--)
				{
					if(items[j].Contains(":"))   //此行为版本号行;以跳出寻找最新子包
					{
						if(items[j].Contains("full"))   //此行是模型包完整包
						{
							allSize=int.Parse(items[i].Substring(items[i].IndexOf('=')+1));

						}else                           //此行是模型包子包
						{
							// Drops the trailing colon, e.g. 0.090: gives 0.090; newer versions
							// are appended in list order.
							float t=float.Parse(items[j].Remove(items[j].Length-1));
					
							serverCurrentVersion=serverCurrentVersion>t?serverCurrentVersion:t;
							if(t > localVersionNumber)
							{
								maybeNeedFiles.Add(t.ToString("0.000")+"_"+partName+".zip");

								needUpdateSizes+=int.Parse(items[i].Substring(items[i].IndexOf('=')+1));
								if(!packSize.ContainsKey(t.ToString("0.000")+"_"+partName))
								{
									packSize.Add(t.ToString("0.000")+"_"+partName,int.Parse(items[i].Substring(items[i].IndexOf('=')+1)));
								}
							}
						}
						break;
					}
				}
			}
		}

		Debug.Log("服务器上的版本："+serverCurrentVersion.ToString("0.000"));
				if(maybeNeedFiles.Count>0)          
				{
					if(!packSize.ContainsKey("full_"+partName))
					{
						packSize.Add("full_"+partName,allSize);
					} else {
						packSize["full_"+partName]=allSize;
					}
					// Same full-versus-incremental choice as needUpdateAll, with downHalf in place
					// of fullHalf.
					if(needUpdateSizes>allSize || (localVersionNumber<serverCurrentVersion && downHalf==1))    //本地解压后的大小小于网络上的所有文件大小总和则下载全包，并且清除本地错误的部分安装
					{
						if(File.Exists(LOCAL_PATH+"full_"+partName+".zip"))
						{
							File.Delete(LOCAL_PATH+"full_"+partName+".zip");
						}
						
						maybeNeedFiles.Clear();
						maybeNeedFiles.Add("full_"+partName+".zip");
					}
					needUpdateNum=maybeNeedFiles.Count;
					nowUpdateNum=0;
					DownLoadNeedFiles(maybeNeedFiles.Count,PART_VERSION_FILE);                    //下载
				}else
				{
					Debug.Log("此分块无需更新");
				}
}));
	}

	
	/// <summary>
	/// needNum is only tested for zero. The next call comes from the download callback, so the next
	/// file starts only after the previous one has ended.
	/// </summary>
	private void DownLoadNeedFiles(int needNum,string versionTxt)
	{
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			noNet=true;
			// When offline, the whole update is handed back to FileUpdateManager.StartUpdate.
			FileUpdateManager.GetInstance().StartUpdate();  //重新开始下载功能函数
			return;
		}

		
		if(needNum==0)
		{            //下载完所有（needNum个）资源文件
			downIsDone=true;
			isRepair=false;  //解除修复模式
			uncompressIsDone=false;
			StartCoroutine(CheckUncompress());
			return;
		}
		string fileName=maybeNeedFiles[0];
		maybeNeedFiles.RemoveAt (0);
		// E.g. 3 needed and 2 left after removal gives 1.
		nowUpdateNum=needUpdateNum-maybeNeedFiles.Count;
		Debug.Log (fileName);
        if(!isRepair)
		{
			// A start record with the expected size goes into the version list first, so a later
			// check can count the bytes still missing from this zip.
			if(fileName.Contains("part"))                     //为下载文件添加start标识
				{
				string packNameNoVersion=fileName.Remove(fileName.LastIndexOf('.'));
				string partLocalVersion;
				if(packNameNoVersion.Contains("full"))
				{
					partLocalVersion=serverCurrentVersion.ToString("0.000");
				}else{
					// The version is the text before the last underscore.
					partLocalVersion=packNameNoVersion.Remove(packNameNoVersion.LastIndexOf("_"));
				}
				updateLocalPartVersionTxt(partLocalVersion,packNameNoVersion+",start,"+packSize[packNameNoVersion]);
			}else
			{
				string packName=fileName.Remove(fileName.LastIndexOf('.'));
				string localVersion;
				if(packName.Contains("full"))
				{
					localVersion=serverCurrentVersion.ToString("0.000");
				}else{
					localVersion=packName;
				}
				updateLocalVersionTxt(localVersion,packName+",start,"+packSize[packName]);                                   //记录本地资源包状态
			}
		}
		// The DownTool result text follows the comma in the record. The download counts as done
		// only if the list update returns true, which needs ok in that text.
		StartCoroutine(DownByTools(LOCAL_PATH + fileName, SERVER_URL+fileName,delegate(DownTool dt) {
			Debug.LogError("*****************"+dt.RValue);
			Debug.Log("新增或修改文件："+fileName);
			bool ok;
			if(!isRepair)
			{
			string nowLocalVersion;
				if(fileName.Contains("full"))
				{
					nowLocalVersion=serverCurrentVersion.ToString("0.000");
				}else if(!fileName.Contains("part"))
				{
					nowLocalVersion=fileName.Remove(fileName.LastIndexOf("."));
				}else{
					nowLocalVersion=fileName.Remove(fileName.LastIndexOf("_"));
				}
		if(fileName.Contains("part"))     //资源类型版本号写入本地配置文件        （end,md5）
		{
			if(dt.RValue!=null)
			{
				if(!dt.RValue.Equals(string.Empty))
				{
					ok=updateLocalPartVersionTxt(nowLocalVersion,fileName.Remove(fileName.LastIndexOf('.'))+","+dt.RValue);
				}else{
					ok=false;
				}
			}else{
				ok=false;
			}
		}else{
			if(dt.RValue!=null)
			{
				if(!dt.RValue.Equals(string.Empty))
				{
					ok=updateLocalVersionTxt(nowLocalVersion,fileName.Remove(fileName.LastIndexOf('.'))+","+dt.RValue);
				}else{
					ok=false;
				}
			}else{
				ok=false;
			}
		}
			}else if(dt.RValue!=null&&dt.RValue.Contains("ok")) //修复模式下
			{
				ok=true;
			}else{
				ok=false;
			}
			
			Debug.Log(ok.ToString());
			
			if (!ok) {
				Debug.LogError("lastFileName:"+lastFileName+" "+oneFileTryNums);

				 // The second consecutive failure of the same name calls RestartWhenMistake
				 // instead of continuing.
				 if(lastFileName!=fileName)
                 {

                     oneFileTryNums=0;

                     lastFileName=fileName;

                 }

                 oneFileTryNums++;    //上次下载没成功+1

				// Offline failures are not counted toward the limit.
				if(Application.internetReachability==NetworkReachability.NotReachable)  //没网络的情况下下载失败的尝试次数为0
					{

                       oneFileTryNums=0;

                    }

				maybeNeedFiles.Insert(0,fileName);
			}else{
				oneFileTryNums=0;
			}

			if(oneFileTryNums>=2){

				FileUpdateManager.GetInstance().RestartWhenMistake();  

			}else{
				DownLoadNeedFiles(maybeNeedFiles.Count,versionTxt); //继续下载
			}
		}));
	}
	
	/// <summary>
	/// The header takes versionNum. Any line containing the first five characters of modifyString
	/// is replaced by it, or it is appended if none matches. Returns true, and logs the zip for
	/// unzipping, only when modifyString contains ok.
	/// </summary>
	private bool updateLocalVersionTxt(string versionNum, string modifyString) {   //所有包写入
		Debug.Log("modifyString:"+modifyString);
		if (!File.Exists(LOCAL_PATH + VERSION_FILE)) {
			Debug.Log("local version file isn't exist!");
			FileStream fs=new FileStream(LOCAL_PATH + VERSION_FILE,FileMode.Create);
			StreamWriter sw=new StreamWriter(fs);
			
			
			sw.Write("current version:"+versionNum+Environment.NewLine+modifyString+Environment.NewLine);
			sw.Close();
			fs.Close();
		} else {
			StreamReader sr=new StreamReader(LOCAL_PATH + VERSION_FILE);
			
			string msgs=sr.ReadToEnd();
			sr.Close();
			sr.Dispose();
			
			string[ ] items = msgs.Split(new string[ ]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);

			if(!items[0].Equals("current version:"+versionNum))
			{
				items[0]="current version:"+versionNum;
			}
			int localVersionFlag=0;
			items[0]+=Environment.NewLine;
			for (int i=1;i<items.Length;i++) {
				Debug.Log("versiom "+i+":"+items[i]);
				if(items[i].Length>1){
					
					// The key is five characters, e.g. 0.090 from 0.090,start,500 or full, from
					// full,start,600000, so modifyString must be at least five characters long.
					if(items[i].Contains(modifyString.Substring(0,5)))      //在本地配置文件找到对比的包
					{
						items[i]=modifyString;
						localVersionFlag=1;
					}
					items[i]+=Environment.NewLine;
				}
			}

			msgs=string.Concat(items);

			if(localVersionFlag==0)
			{
				msgs=msgs+modifyString+Environment.NewLine;
			}
			
			StreamWriter nsr = new StreamWriter (LOCAL_PATH + VERSION_FILE);
			nsr.Write (msgs);   //写入本地配置文件

			nsr.Close ();

			Debug.Log("localVersionFlag:"+localVersionFlag);
		}

		if(modifyString.Contains("ok"))
		{
			string fileName=modifyString.Remove(modifyString.IndexOf(','))+".zip";
			ModifyNeedUncompress(fileName);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Keeps one "part:version;record" line per part: a line containing partName is replaced,
	/// otherwise one is appended. The ok rule is the same as in updateLocalVersionTxt.
	/// </summary>
	private bool updateLocalPartVersionTxt(string versionNumber, string modifyString) {     //模型包写入版本文件
		Debug.Log ("part modify string:" + modifyString);
		if (!File.Exists (LOCAL_PATH + PART_VERSION_FILE)) {
			Debug.Log("Local part version isn't exist");

			FileStream fs=new FileStream(LOCAL_PATH + PART_VERSION_FILE,FileMode.Create);
			StreamWriter sw=new StreamWriter(fs);


			sw.Write(partName+":"+versionNumber+";" + modifyString+Environment.NewLine);
			sw.Close();
			fs.Close();



		} else {
			int localVersionFlag=0;
			StreamReader sr=new StreamReader(LOCAL_PATH + PART_VERSION_FILE);
			
			string msgs=sr.ReadToEnd();
			sr.Close();
			
			string[ ] items = msgs.Split(new string[ ]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
			for(int i=0;i<items.Length;i++)
			{
				if(items[i].Length>1)
				{
					if(items[i].Contains(partName))
					{
						localVersionFlag=1;
						items[i]=partName+":"+versionNumber+";"+modifyString;
					}
					items[i]+=Environment.NewLine;
				}
			}
			msgs=string.Concat(items);
			
			if(localVersionFlag==0)
			{
				msgs=msgs+partName+":"+versionNumber+";" + modifyString+Environment.NewLine;
			}
			
			StreamWriter nsr = new StreamWriter (LOCAL_PATH + PART_VERSION_FILE);
			
			nsr.Write (msgs);


			nsr.Close ();
			Debug.Log("localPartVersionFlag:"+localVersionFlag);
		}

		if(modifyString.Contains("ok"))
		{
			string fileName1=modifyString.Remove(modifyString.IndexOf(','))+".zip";
			ModifyNeedUncompress(fileName1);
			return true;
		}
		return false;
	}


	/// <summary>
	/// Existing lines are kept and the new one is appended, creating the folder and file if needed.
	/// </summary>
	private void ModifyNeedUncompress(string fileName)    //修改未解压项目
	{
		string path=LOCAL_UNCOMPRESS_PATH; 
		if(!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		if(!File.Exists (LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG)) {
			FileStream fs=new FileStream(LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG,FileMode.Create);
			StreamWriter sw=new StreamWriter(fs);
			sw.Write(fileName+",start"+Environment.NewLine);
			sw.Close();
			fs.Close();

		} else {
			StreamReader sr=new StreamReader(LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG);
			
			string msgs=sr.ReadToEnd();
			sr.Close();
			

			msgs=msgs+fileName+",start"+Environment.NewLine;
			
			StreamWriter nsr = new StreamWriter (LOCAL_UNCOMPRESS_PATH + LOCAL_UNCOMPRESS_LOG);
			
			nsr.Write (msgs);
			
			nsr.Close ();
			
		}
	}

	/// <summary>
	/// While the shared Uncompress instance reports getDoing, polls every three seconds and copies
	/// its counts into the progress fields.
	/// </summary>
	private IEnumerator uncompressPackage(string sourceFile,string targetDirectory)
	{
		Uncompress uc=Uncompress.getInstance();
		uc.LOCAL_UNCOMPRESS_PATH=LOCAL_UNCOMPRESS_PATH;
		uc.LOCAL_UNCOMPRESS_LOG=LOCAL_UNCOMPRESS_LOG;
		while(uc.getDoing()){
			nowUncompressSize=uc.allCount-uc.nowCount;
			needUncompressSize=uc.allCount;
			Debug.Log("is doing "+nowUncompressSize+"/"+needUncompressSize);
			yield return new WaitForSeconds(3);
		}
		yield return StartCoroutine(uc.UncompressZip(sourceFile,targetDirectory));
		if(uc.getIsMistake())
		{
			uncompressMistakeTime++;
		}else{
			// A success ends the retry loop in CheckUncompress.
			uncompressMistakeTime=0;
		}
	}

	/// <summary>
	/// 下载文件的处理函数
	/// </summary>
	public delegate void HandleFinishDownload(WWW www);
	
	/// <summary>
	/// fun runs before Dispose, so the callback reads the response first.
	/// </summary>
	private IEnumerator DownLoadFiles(string url, HandleFinishDownload fun) {
		WWW www = new WWW(url);
		yield return www;
		if(fun != null) {
			fun(www);
		}
		www.Dispose ();
	}
	
	public delegate void HandleAfterDownload(DownTool dt);

	/// <summary>
	/// For a url not starting with h, the callback gets a DownTool that never downloaded.
	/// </summary>
	private IEnumerator DownByTools(string filePath, string url, HandleAfterDownload f) {
		DownTool dt=new DownTool(filePath, url);
		Debug.Log("DownByTools!");
		if(url[0]=='h')
		{
			while(true)   //网络中断情况下需要重新连接
			{
				// While offline, waits a frame at a time without starting a thread.
				if(Application.internetReachability==NetworkReachability.NotReachable)
				{
					if(!noNet)
					{
						noNet=true;
					}
					yield return 0;
				}else
				{

					// HttpDown runs on a background thread while this coroutine copies progress
					// each frame. If it ends without isCorrectlyOver, a new thread retries with
					// the same DownTool.
					Thread t1=new Thread(new ThreadStart(dt.HttpDown));
					t1.IsBackground=true;
					t1.Start();
					
					while(!dt.IsDone)
					{
						if(dt.MaxSize!=0)
						{
							needDownedSize=dt.MaxSize;
							nowDownedSize=dt.UpdatedSize;
						}
						yield return 0;
					}
					
					t1.Join();

					if(dt.isCorrectlyOver)
					{
						break;
					}
				}
			}
		}


		if (dt != null) {
			f(dt);
		}
	}
}
