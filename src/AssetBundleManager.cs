/*
 * Keeps local asset bundles in step with a server. It downloads a JSON list of bundles (name,
 * folder, extension, asset name, MD5) and compares it either with the local patch log or with
 * hashes of the files on disk. Bundles that differ are queued and downloaded one at a time, and
 * each success is recorded in the patch log. A second, independent chain does the same for a
 * smaller first-patch list. Comparisons run on background threads while the calling coroutine
 * polls each frame until they stop. DownloadBundleInfoFile must run before the lookup, check and
 * on-demand download methods, because they all read bundleInfos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ComponentModel;
using System;
using System.Threading;
using System.Security.Cryptography;

/// <summary>
/// One entry of the server's JSON bundle list, filled by LitJson by matching property names.
/// BundleName is the dictionary key everywhere, and FileName is the asset loaded out of the bundle.
/// </summary>
public class BundleFileInfo
{
  public string BundleName{ get; set;}
  public string BundleExtension{ get; set;}
  public string FileName{ get; set;}
  public string FileExtension{ get; set;}
  public string DirectoryName{ get; set;}
  /// <summary>
  /// Size is only written to the debug log; it plays no part in any comparison.
  /// </summary>
  public int Size{ get; set;}
  /// <summary>
  /// Compared as an exact, case-sensitive string with patch log records and with FileMD5Helper
  /// output.
  /// </summary>
  public string MD5{ get; set;}
}

/// <summary>
/// One record of the patch log: a bundle that was downloaded or verified on disk, with the MD5 it
/// had when recorded.
/// </summary>
public class PatchLogInfo
{
  public string BundleName;
  public string BundleExtension;
  public string DirectoryName;
  public string MD5;
}

public class AssetBundleManager : MonoBehaviour
{
  #region Private Members
  //伺服器路徑
  public string ServerUrl = "http://127.0.0.1/";
  //本機端儲存路徑
  public string SavePath = Application.persistentDataPath + "/Resources/Bundle/";
  //BundleInfo FileName
  public string bundleInfoFileName = "BundleInfoFile.txt";

  /// <summary>
  /// Server-side folder under ServerUrl; TargetName is the local folder under SavePath. For
  /// example, bundle "main" with extension ".unity3d" in directory "ui" is fetched from ServerUrl +
  /// "android_1_1_0/ui/main.unity3d" and stored at SavePath + "android/ui/main.unity3d".
  /// </summary>
  public string PatchTargetName = "android_1_1_0";
  public string TargetName = "android";
  public static string firstPatchFileName = "FirstPatchFile.txt";
  /// <summary>
  /// The patch log lives in SavePath under this name. WritePatchLogFile and WritePatchLog write its
  /// line format, and ReadPatchLogFile parses it.
  /// </summary>
  public static string PatchLogFileName = "patchlog";


  //使用Dictionary作為資料存放結構
  //Key = BundleName, Value = BundleFileInfo
  private Dictionary<string, BundleFileInfo> bundleInfos = new Dictionary<string, BundleFileInfo>();
  /// <summary>
  /// Same shape as bundleInfos, but filled from the first-patch list; only the first-patch chain
  /// uses it.
  /// </summary>
  private Dictionary<string, BundleFileInfo> firstInfos = new Dictionary<string, BundleFileInfo>();
  //準備下載的資料
  private Queue<BundleFileInfo> Downloadlist = new Queue<BundleFileInfo>();
  /// <summary>
  /// Work queue of the first-patch chain, consumed head first by DownloadFirstPatchABFile.
  /// </summary>
  private Queue<BundleFileInfo> FirstPatchList = new Queue<BundleFileInfo>();
  //紀錄Patch資訊
  private Dictionary<string, PatchLogInfo> PatchLogs = new Dictionary<string, PatchLogInfo>();

  //當前下載的檔案
  private BundleFileInfo CurFileInfo;
  //傳遞任務
  public int TotalBundle;
  /// <summary>
  /// Queue length captured when a check finishes, together with TotalBundle above. Progress is
  /// reported as total minus what is still queued, so 5 total with 3 queued reports 2.
  /// </summary>
  public int TotalFirstPatch;

  #endregion
  static private AssetBundleManager instance = null;
  /// <summary>
  /// Lazily creates a persistent GameObject carrying this component when no instance has registered
  /// yet. Start registers a scene-placed instance instead if it runs first.
  /// </summary>
  public static AssetBundleManager Instance
  {
    get
    {
      if(instance == null)
      {
        GameObject go = new GameObject();
        instance = go.AddComponent<AssetBundleManager>();
        go.name = "AssetBundleManager";//自定義gameObject名字
        DontDestroyOnLoad(go);//防止gameObject被destroy
      }
      return instance;
    }
  }

  //OnDownloadComplete回呼委派
  public Action OnDownloadBundleInfoFileError = delegate (){};
  /// <summary>
  /// Every callback starts as an empty delegate, so the coroutines invoke them with no null check
  /// even when nobody subscribes. The int is the queue total, or the count of files finished for
  /// the progress callbacks.
  /// </summary>
  public Action<int> OnDownloadBundleInfoFileCompleted = delegate(int TotalBundle){};
  public Action<int> OnDownloadListProgress = delegate(int DownloadBundle){};
  public Action OnDownloadAssetBundleError = delegate (){};
  public Action OnDownloadAssetBundlesCompleted = delegate (){};

  /// <summary>
  /// These mirror the callbacks above for the first-patch chain, with TotalFirstPatch and
  /// FirstPatchList in place of TotalBundle and Downloadlist.
  /// </summary>
  public Action OnDownloadFirstPatchFileError = delegate (){};
  public Action<int> OnDownloadFirstPatchFileCompleted = delegate(int TotalFirstPatch){};
  public Action<int> OnFirstPatchListProgress = delegate(int index){};
  public Action OnDownloadFirstPatchABError = delegate (){};
  public Action OnDownloadFirstPatchABCompleted = delegate (){};
  /// <summary>
  /// Replaces the default or serialized ServerUrl with the configured download server plus a
  /// trailing slash; every request path is built by plain concatenation after it.
  /// </summary>
  private void Awake()
  {
    ServerUrl = SelectorData.GD.Server.DownLoadServer + "/";
  }

  // Use this for initialization
  void Start()
  {
    //防止gameObject被destroy
    if(instance == null)
    {
      // A scene-placed manager claims the singleton only if Instance has not already created one;
      // otherwise this copy stays unregistered.
      instance = this;
      DontDestroyOnLoad(gameObject);
    }

    // Keeps coroutines, and so the download chains, advancing while the application is not
    // focused.
    Application.runInBackground = true;
  }

  /// <summary>
  /// DownloadBundleInfoFile and the check coroutines re-create bundleInfos and Downloadlist when
  /// they find them null.
  /// </summary>
  void OnDestroy()
  {
    //清除記憶體
    bundleInfos.Clear();
    Downloadlist.Clear();
    PatchLogs.Clear();
    bundleInfos = null;
    Downloadlist = null;
    PatchLogs = null;
  }

  //開始下載BundleInfoFile
  public void StartDownloadBundleInfoFile(bool RunDownload = false, bool FullCheck = false, bool Decompress = false)
  {
    // With FullCheck the files on disk are hashed; without it the patch log's MD5 records are
    // trusted. RunDownload chains straight into the queue download once the check completes.
    StartCoroutine(DownloadBundleInfoFile(RunDownload, FullCheck, Decompress));
  }

  //開始下載AssetBundle
  public void StartDownloadAssetBundleFile(bool Decompress = false)
  {
    // Needs Downloadlist and TotalBundle filled by a prior check. Calling again after an error
    // resumes at the file that failed, because that entry is never dequeued on error.
    StartCoroutine(DownloadAssetBundleFile(Decompress));
  }

  //開始下載FirstPatch
  public void StartDownloadFirstPatchFile(bool RunDownload = false, bool Decompress = false)
  {
    // RunDownload chains into DownloadFirstPatchABFile once the list has been compared with the
    // log.
    StartCoroutine(DownloadFirstPatchFile(RunDownload, Decompress));
  }

  //開始下載FirstPatch
  public void StartDownloadFirstPatchABFile(bool Decompress = false)
  {
    // Needs FirstPatchList and TotalFirstPatch filled by DownloadFirstPatchFile first.
    StartCoroutine(DownloadFirstPatchABFile(Decompress));
  }






  /// <summary>
  /// Runs the full check in three steps. First, log records for bundles the server no longer lists
  /// are pruned and their files deleted. Next, every listed bundle is hashed on disk, queuing
  /// missing or mismatched ones and rebuilding records for matching ones. Finally, the log is
  /// rewritten from PatchLogs.
  /// </summary>
  private IEnumerator CheckBundleInfoFileDiff(bool RunDownload, bool Decompress)
  {
    /*
     * 讀取PatchLog檔案, 若檔案不存在, PatchLogs中的資料數量為0, 流程為全新安裝時實行
     * 若檔案已經存在, PatchLogs中的資料數量大於0, 流程不是為全新安裝時實行
     * 因為是為了記錄Patch資料而建立的檔案, 所以是log檔, 不會有任何第三方的加密因素在其中
     */
    ReadPatchLogFile(SavePath+PatchLogFileName,PatchLogs);
    if( Downloadlist == null)
      Downloadlist = new Queue<BundleFileInfo>();
    else
      Downloadlist.Clear();
    /*
     * 檢查記錄檔中是否有存在Server沒有的AB, 有的話把它刪除
     */
    Thread tComparePatchLog = new Thread (ThreadComparePatchLog);
    tComparePatchLog.Name = "ThreadComparePatchLog";
    tComparePatchLog.IsBackground = true;
    tComparePatchLog.Start();
    // Polls once per frame until the worker's state includes Stopped. Both workers modify
    // PatchLogs or Downloadlist, so the next step must not start earlier.
    while(( tComparePatchLog.ThreadState & ThreadState.Stopped )!= ThreadState.Stopped)
      yield return null;
    /*
     * 除了檢查版號號之外
     * 還會檢查本機端是否存在該AB
     */
    Thread tCompareLocalFile = new Thread(ThreadCompareLocalFile);
    tCompareLocalFile.Name = "ThreadCompareFile";
    tCompareLocalFile.IsBackground = true;
    tCompareLocalFile.Start();
    while(( tCompareLocalFile.ThreadState & ThreadState.Stopped )!= ThreadState.Stopped)
      yield return null;
    /*
     * ThreadCompareLocalFile中有更新紀錄檔
     * 這邊是為了删除紀錄檔中Server沒有的AB
     */
    WritePatchLogFile(SavePath + PatchLogFileName, PatchLogs);


    // Whatever the comparisons queued is the whole workload. A count of 0 means everything is
    // current, and a following download reports completion at once.
    TotalBundle = Downloadlist.Count;
    //客戶端檢查完成事件
    OnDownloadBundleInfoFileCompleted(TotalBundle);
    //是否立即進行下載
    if(RunDownload)
      StartCoroutine(DownloadAssetBundleFile(Decompress));
  }

  /// <summary>
  /// Quick check that reads only the log and hashes no files. A log record whose MD5 matches the
  /// server keeps its bundle out of the queue whether or not the file is on disk.
  /// </summary>
  private IEnumerator CheckPatchLogFileDiff(bool RunDownload, bool Decompress)
  {
    /*
     * 讀取PatchLog檔案, 若檔案不存在, PatchLogs中的資料數量為0, 流程為全新安裝時實行
     * 若檔案已經存在, PatchLogs中的資料數量大於0, 流程不是為全新安裝時實行
     * 因為是為了記錄Patch資料而建立的檔案, 所以是log檔, 不會有任何第三方的加密因素在其中
     */
    ReadPatchLogFile(SavePath+PatchLogFileName,PatchLogs);
    if( Downloadlist == null)
      Downloadlist = new Queue<BundleFileInfo>();
    else
      Downloadlist.Clear();
    /*
     * 檢查記錄檔中是否有存在Server沒有的AB, 有的話把它刪除
     */
    Thread tComparePatchLog = new Thread (ThreadComparePatchLog);
    tComparePatchLog.Name = "ThreadComparePatchLog";
    tComparePatchLog.IsBackground = true;
    tComparePatchLog.Start();
    while(( tComparePatchLog.ThreadState & ThreadState.Stopped )!= ThreadState.Stopped)
      yield return null;
    
    Thread tComparePatchLogFile = new Thread(ThreadComparePatchLogFile);
    tComparePatchLogFile.Name = "ThreadComparePatchLogFile";
    tComparePatchLogFile.IsBackground = true;
    tComparePatchLogFile.Start();
    while(( tComparePatchLogFile.ThreadState & ThreadState.Stopped )!= ThreadState.Stopped)
      yield return null;
    

    // ThreadComparePatchLogFile does nothing when the log is empty, so a first install, or a log
    // pruned to nothing, queues every server bundle here.
    if(PatchLogs.Count == 0)
    {
      foreach(KeyValuePair<string, BundleFileInfo> bundleInfo in bundleInfos)
      {
          Debug.Log("bundleInfo.KEY="+bundleInfo.Key);
          Downloadlist.Enqueue(bundleInfo.Value);
      }
    }

    /*
     * ThreadCompareLocalFile中有更新紀錄檔
     * 這邊是為了删除紀錄檔中Server沒有的AB
     */
    WritePatchLogFile(SavePath + PatchLogFileName, PatchLogs);


    TotalBundle = Downloadlist.Count;
    //客戶端檢查完成事件
    OnDownloadBundleInfoFileCompleted(TotalBundle);
    //是否立即進行下載
    if(RunDownload)
      StartCoroutine(DownloadAssetBundleFile(Decompress));
  }

  //下載BundleInfoFile
  private IEnumerator DownloadBundleInfoFile(bool RunDownload, bool FullCheck, bool Decompress)
  {
    // Waits for Unity's cache system to be ready before any WWW request.
    while(!Caching.ready)
      yield return null;
    if(bundleInfos == null)
      bundleInfos = new Dictionary<string, BundleFileInfo>();
    else
      bundleInfos.Clear();
    string path = ServerUrl + PatchTargetName + "/" +  bundleInfoFileName;
    using(WWW www = new WWW(path))
    {
      yield return www;
      // On failure bundleInfos stays empty and no check runs, so Downloadlist and TotalBundle keep
      // their earlier values.
      if(www.error != null)
      {
        OnDownloadBundleInfoFileError();
        Debug.LogError("Download "+bundleInfoFileName+ " Error!");
        yield break;
      }
      else if(www.isDone)
      {
        //把Json格式轉成Dictionary
        //Key = BundleName, Value = BundleFileInfo
        List<BundleFileInfo> JsonInfos = LitJson.JsonMapper.ToObject<List<BundleFileInfo>>(www.text);
        foreach(BundleFileInfo data in JsonInfos)
        {
          Debug.Log("data.BundleName="+data.BundleName);
          // Add throws on a duplicate BundleName, ending this coroutine before any check. Keys
          // keep the JSON's own casing, while the lookup methods lowercase the name they are
          // given.
          bundleInfos.Add(data.BundleName, data);
        }
        Debug.Log("Download "+bundleInfoFileName+" Completed!");
      }
      www.Dispose();
    }
    Resources.UnloadUnusedAssets();
    GC.Collect();
    // FullCheck picks the hashing comparison; otherwise the log-only comparison runs.
    if(FullCheck)
    {
      yield return StartCoroutine(CheckBundleInfoFileDiff(RunDownload,Decompress));
    }
    else
    {
      yield return StartCoroutine(CheckPatchLogFileDiff(RunDownload,Decompress));
    }

  }

  /// <summary>
  /// Downloads the head of Downloadlist, writes it to disk, logs it, dequeues it and then starts
  /// itself again for the next entry, so each file nests one more coroutine. The chain ends when
  /// the queue is empty (completion callback) or a request fails (error callback).
  /// </summary>
  private IEnumerator DownloadAssetBundleFile(bool Decompress)
  {
    // Progress is reported before each file, so the callback first receives 0 and receives
    // TotalBundle once more just before completion.
    while (!Caching.ready)
      yield return null;
    //傳遞任務目前進度
    OnDownloadListProgress (TotalBundle - Downloadlist.Count);
    //是否下載完成的判斷
    if (Downloadlist.Count > 0)
      CurFileInfo = Downloadlist.Peek ();
    else
    {
      //客戶端下載任務完成事件
      OnDownloadAssetBundlesCompleted ();
      yield break;
    }
    // The head was only peeked, so it leaves the queue after its file and log record are written.
    // A path that would resolve outside the local bundle folder is logged and skipped instead.
    string localPath = GetLocalBundlePath (CurFileInfo.DirectoryName, CurFileInfo.BundleName, CurFileInfo.BundleExtension);
    if (localPath == null)
    {
      Debug.LogError ("Invalid bundle path: " + CurFileInfo.BundleName);
      Downloadlist.Dequeue ();
      yield return StartCoroutine(DownloadAssetBundleFile(Decompress));
      yield break;
    }
    // The server path mirrors the local layout, but it sits under PatchTargetName rather than
    // TargetName.
    string path =  ServerUrl + PatchTargetName + "/" + CurFileInfo.DirectoryName + "/" + CurFileInfo.BundleName + CurFileInfo.BundleExtension;

    // Waits frame by frame for the request, leaving early as soon as an error is reported.
    WWW www = new WWW (path);
    while (!www.isDone)
    {
      if (www.error != null)
        break;
      yield return 1;
    }
    //客戶端下載任務錯誤時傳遞任務
    if (www.error != null)
    {
      // The failed entry stays at the head of the queue, so restarting the download retries it
      // first.
      OnDownloadAssetBundleError ();
      www.Dispose ();
      yield break;
    }
    //成功下載任務
    else if (www.isDone)
    {
      // With Decompress, the bytes pass through LZMAHelper on a worker thread that is given
      // localPath; otherwise they are written verbatim, replacing any existing file.
      if (Decompress)
      {
        /*
         * 因為是採用www下載, 目前毫無辦法把下載檔指定到固定的路徑上
         * 所以現在使用解壓縮的方法,把bundle實體檔寫到指定路徑上
         */
        MemoryStream ms = new MemoryStream (www.bytes);
        //因為Thread並沒有提供多型的傳遞方法, 所以把要傳遞的參數做成一個object array
        //再把這個object array傳遞到Thread中, 用gettype型態轉換來把array中的內容分開來
        object[] args = new object[2]{ms, localPath};
        //利用多Thread, 解壓縮可以更快, 更省資源
        Thread tDecompress = new Thread (ThreadDecompressFileLZMA);
        tDecompress.Name = "ThreadDecompressFileLZMA";
        tDecompress.IsBackground = true;
        // Thread.Start accepts a single object, so the stream and path travel as an object array
        // that ThreadDecompressFileLZMA unpacks.
        tDecompress.Start (args);
        //等待tDecompress執行完畢
        while ((tDecompress.ThreadState & ThreadState.Stopped) != ThreadState.Stopped)
          yield return null;
        //解壓縮用的Memory要清除掉
        ms.Close ();
      }
      else
      {
        //在本機端建立存放檔案的資料夾
        IOTools.DirectoryExists (localPath);
        // FileMode.Create truncates an existing file; the folder was created just above.
        FileStream fs = new FileStream (localPath, FileMode.Create);
        BinaryWriter binWrite = new BinaryWriter (fs);
        binWrite.Write (www.bytes);
        //清除memory
        binWrite.Close ();
        fs.Close ();
      }
      //成功下載檔案後會寫一份log檔案
      WritePatchLog (SavePath + PatchLogFileName, CurFileInfo.BundleName, CurFileInfo.BundleExtension, CurFileInfo.DirectoryName, CurFileInfo.MD5);
      //已經下載完成的檔案要讓他出Queue
      Downloadlist.Dequeue ();
    }
    //清除memory
    www.Dispose ();
    // The recursive call below is awaited, so this coroutine stays alive until the whole chain
    // finishes.
    Resources.UnloadUnusedAssets ();
    GC.Collect ();
    //Queue不為零時, 遞迴方法讓下載繼續進行
    yield return StartCoroutine(DownloadAssetBundleFile(Decompress));
  }
    //下載FirstPatchInfoFile

  private IEnumerator DownloadFirstPatchFile(bool RunDownload, bool Decompress)
  {
    // Reads the log and fetches the first-patch list. It queues entries with no log record or with
    // a different recorded MD5, drops the mismatched records and rewrites the log before reporting
    // TotalFirstPatch. It never hashes files.
    Debug.Log("SavePath="+SavePath);
    while(!Caching.ready)
      yield return null;
    //更新紀錄檔
    //DownloadBundleInfoFile()方法已經有呼叫過的話, PatchLogs的數量是大於0的, 這邊不用再更新一次
    ReadPatchLogFile(SavePath+PatchLogFileName,PatchLogs);
    //把firstPatchFile放到firstInfos裡
    if(firstInfos == null)
      firstInfos = new Dictionary<string, BundleFileInfo>();
    else
      firstInfos.Clear();
    //把首次更新需要的AB準備進Queue裡
    if(FirstPatchList == null)
      FirstPatchList = new Queue<BundleFileInfo>();
    else
      FirstPatchList.Clear();

    string path = ServerUrl + PatchTargetName + "/" +  firstPatchFileName;
    using(WWW www = new WWW(path))
    {
      yield return www;
      // On error only the error callback fires: the completion callback and the RunDownload chain
      // are skipped, and the queue stays empty because it was cleared above.
      if(www.error != null)
      {
        OnDownloadFirstPatchFileError();
        Debug.LogError("Download "+firstPatchFileName+ " Error!");
      }
      else if(www.isDone)
      {
        //把Json格式轉成Dictionary
        //Key = BundleName, Value = BundleFileInfo
        List<BundleFileInfo> JsonInfos = LitJson.JsonMapper.ToObject<List<BundleFileInfo>>(www.text);
        foreach(BundleFileInfo data in JsonInfos)
        {
          // A duplicate BundleName makes Add throw and ends the coroutine before any comparison.
          firstInfos.Add(data.BundleName, data);
        }
        //比對firstPatchInfos是否與patchlog中儲存的AB相同
        foreach(KeyValuePair<string, BundleFileInfo> patchInfo in firstInfos)
        {
          PatchLogInfo PatchLog = new PatchLogInfo();
          // TryGetValue sets the out variable to null when the key is absent, replacing the new
          // object, so the null test below is what detects a missing record.
          PatchLogs.TryGetValue(patchInfo.Key, out PatchLog);
          if(PatchLog == null)
          {//如果本機端並沒有對應firstPatchInfo的紀錄時
            FirstPatchList.Enqueue(patchInfo.Value);
          }
          else if(!string.Equals(patchInfo.Value.MD5,PatchLog.MD5))
          {//如果MD5值不相同時, 把pathInfo放進FirstPatchList中
            FirstPatchList.Enqueue(patchInfo.Value);
            // With the stale record gone from the rewritten log, a download interrupted before it
            // finishes still counts as missing on the next run and is queued again.
            PatchLogs.Remove(patchInfo.Key);//並且把patchlog中的此檔案移除
          }
        }
        WritePatchLogFile(SavePath+PatchLogFileName,PatchLogs);
        TotalFirstPatch = FirstPatchList.Count;
        Debug.Log("Download "+firstPatchFileName+" Completed!");
        OnDownloadFirstPatchFileCompleted(TotalFirstPatch);

        if(RunDownload)
          StartCoroutine(DownloadFirstPatchABFile(Decompress));
      }
      www.Dispose();
    }
    Resources.UnloadUnusedAssets();
    GC.Collect();
  }

  //下載首次更新準備的AB
  private IEnumerator DownloadFirstPatchABFile(bool Decompress)
  {
    // Same per-file loop as DownloadAssetBundleFile, but driven by FirstPatchList and
    // TotalFirstPatch and reporting through the first-patch callbacks.
    while(!Caching.ready)
      yield return null;
    OnFirstPatchListProgress(TotalFirstPatch-FirstPatchList.Count);
    Debug.Log(string.Format("FirstPatchList Progress:{0}/{1}",TotalFirstPatch-FirstPatchList.Count,TotalFirstPatch));

    if(FirstPatchList.Count > 0)
      CurFileInfo = FirstPatchList.Peek();
    else
    {
      //客戶端下載任務完成事件
      OnDownloadFirstPatchABCompleted();
      Debug.Log("Download PatchTips Finished!");
      yield break;
    }
    string localPath = GetLocalBundlePath(CurFileInfo.DirectoryName, CurFileInfo.BundleName, CurFileInfo.BundleExtension);
    if(localPath == null)
    {
      Debug.LogError("Invalid bundle path: " + CurFileInfo.BundleName);
      FirstPatchList.Dequeue();
      yield return StartCoroutine(DownloadFirstPatchABFile(Decompress));
      yield break;
    }
    string path = ServerUrl + PatchTargetName + "/" + CurFileInfo.DirectoryName + "/" + CurFileInfo.BundleName + CurFileInfo.BundleExtension;
    WWW www = new WWW(path);
    while(!www.isDone)
    {
      if(www.error != null) {
        break;
      }
      yield return 1;
    }
    // As in the main chain, the failed entry stays queued for a retry.
    if(www.error != null)
    {
      OnDownloadFirstPatchABError();
      Debug.Log("Download error:"+www.url+"\n"+www.error);
      www.Dispose();
      yield break;
    }
    else if(www.isDone)
    {
      Debug.Log(string.Format("BundleName:{0},Size:{1},Progress:{2}",CurFileInfo.BundleName, CurFileInfo.Size, www.progress));
      if(Decompress)
      {
        /*
         * 因為是採用www下載, 目前毫無辦法把下載檔指定到固定的路徑上
         * 所以現在使用解壓縮的方法,把bundle實體檔寫到指定路徑上
         */
        MemoryStream ms = new MemoryStream(www.bytes);
        //因為Thread並沒有提供多型的傳遞方法, 所以把要傳遞的參數做成一個object array
        //再把這個object array傳遞到Thread中, 用gettype型態轉換來把array中的內容分開來
        object[] args = new object[2]{ms, localPath};
        //利用多Thread, 解壓縮可以更快, 更省資源
        Thread tDecompress = new Thread(ThreadDecompressFileLZMA);
        tDecompress.Name = "ThreadDecompressFileLZMA";
        tDecompress.IsBackground = true;
        tDecompress.Start(args);
        //等待tDecompress執行完畢
        while(( tDecompress.ThreadState & ThreadState.Stopped )!= ThreadState.Stopped)
          yield return null;
        //解壓縮用的Memory要清除掉
        ms.Close();
      }
      else
      {
        //在本機端建立存放檔案的資料夾
        IOTools.DirectoryExists(localPath);
        FileStream fs = new FileStream(localPath,FileMode.Create);
        BinaryWriter binWrite = new BinaryWriter(fs);
        binWrite.Write(www.bytes);
        //清除memory
        binWrite.Close();
        fs.Close();
      }
      //成功下載檔案後會寫一份log檔案
      WritePatchLog(SavePath+PatchLogFileName,CurFileInfo.BundleName, CurFileInfo.BundleExtension, CurFileInfo.DirectoryName, CurFileInfo.MD5);

      Debug.Log("Download "+CurFileInfo.BundleName+ " Completed!");

      //已經下載完成的檔案要讓他出Queue
      FirstPatchList.Dequeue();
    }
    //清除memory
    www.Dispose();
    Resources.UnloadUnusedAssets();
    GC.Collect();
    //Queue不為零時, 遞迴方法讓下載繼續進行
    yield return StartCoroutine(DownloadFirstPatchABFile(Decompress));
  }

  //讀取紀錄檔中的內容(仿造.ini作法)
  private void ReadPatchLogFile(string path, Dictionary<string, PatchLogInfo> PatchLogs)
  {
    // Clearing first makes the dictionary mirror the file; a missing file leaves it empty, which
    // the check coroutines treat as a first install.
    if(PatchLogs == null)
      PatchLogs = new Dictionary<string, PatchLogInfo>();
    else
      PatchLogs.Clear();

    if(File.Exists(path))
    {
      StreamReader sr = new StreamReader(path);
      try
      {
        string strLine;
        while((strLine = sr.ReadLine()) != null)
        {
          // Each record is a block of four lines, BundleName:, BundleExtension:, DirectoryName:
          // and MD5:, whose values are the text after the prefix. Blank separators and
          // unrecognized lines are skipped, because a record starts only at a BundleName: line.
          if(strLine.StartsWith("BundleName:"))
          {
            string bundleName = strLine.Substring("BundleName:".Length);

            PatchLogInfo PatchLogData = new PatchLogInfo();
            PatchLogData.BundleName = bundleName;

            // Each field must sit on the very next line. If it is absent or out of order, an error
            // is logged and that field stays null, but the line read is still consumed.
            strLine = sr.ReadLine();
            if((strLine!=null) && (strLine.StartsWith("BundleExtension:")))
            {
              PatchLogData.BundleExtension = Convert.ToString((string)strLine.Substring("BundleExtension:".Length));
            }
            else
            {
              Debug.LogError("CreateAssetBundles.cs: Error reading bundle control file! - Delete the current control file to start over");
            }

            strLine = sr.ReadLine();
            if((strLine!=null) && (strLine.StartsWith("DirectoryName:")))
            {
              PatchLogData.DirectoryName = Convert.ToString((string)strLine.Substring("DirectoryName:".Length));
            }
            else
            {
              Debug.LogError("CreateAssetBundles.cs: Error reading bundle control file! - Delete the current control file to start over");
            }

            strLine = sr.ReadLine();
            if((strLine!=null) && (strLine.StartsWith("MD5:")))
            {
              PatchLogData.MD5 = Convert.ToString((string)strLine.Substring("MD5:".Length));
            }
            else
            {
              Debug.LogError("CreateAssetBundles.cs: Error reading bundle control file! - Delete the current control file to start over");
            }

            // A later block with the same name replaces an earlier one, so records appended by
            // WritePatchLog take precedence over older blocks.
            if(PatchLogs.ContainsKey(bundleName))
              PatchLogs[bundleName] = PatchLogData;
            else
              PatchLogs.Add(bundleName, PatchLogData);
          }
        }
      }
      catch(IOException)
      {
      }
      // An IOException during reading is swallowed, keeping the records parsed up to that point.
      sr.Close();
    }
  }

  //寫入log檔(仿造.ini作法)
  private void WritePatchLog(string path, string BundleName, string BundleExtension, string DirectoryName, string MD5)
  {
    // A bundle that already has a record in memory has it replaced and the whole file rewritten.
    // Otherwise a block is appended to the file without touching PatchLogs, so the record reaches
    // memory only at the next ReadPatchLogFile.
    if((PatchLogs != null) && PatchLogs.ContainsKey(BundleName))
    {
      PatchLogInfo tempPatchLogInfo = new PatchLogInfo();
      tempPatchLogInfo.BundleName = BundleName;
      tempPatchLogInfo.BundleExtension = BundleExtension;
      tempPatchLogInfo.DirectoryName = DirectoryName;
      tempPatchLogInfo.MD5 = MD5;

      PatchLogs[BundleName] = tempPatchLogInfo;
      WritePatchLogFile(SavePath+PatchLogFileName,PatchLogs);
    }
    else
    {
      IOTools.DirectoryExists(path);
      // The true argument opens the file for appending and creates it if missing. No blank
      // separator follows, which the parser does not need.
      StreamWriter sw = new StreamWriter(path, true);
      sw.WriteLine("BundleName:"+BundleName);
      sw.WriteLine("BundleExtension:"+BundleExtension);
      sw.WriteLine("DirectoryName:"+DirectoryName);
      sw.WriteLine("MD5:"+MD5);
      sw.Close();
    }
  }

  /// <summary>
  /// Overwrites the whole file with one block per record, each followed by a blank line. The
  /// dictionary key, not the record's BundleName field, is written as the name.
  /// </summary>
  private void WritePatchLogFile(string path, Dictionary<string, PatchLogInfo> PatchLogs)
  {
    IOTools.DirectoryExists(path);
    StreamWriter sw = new StreamWriter(path);
    foreach(KeyValuePair<string, PatchLogInfo> patchLog in PatchLogs)
    {
      sw.WriteLine("BundleName:" + patchLog.Key);
      sw.WriteLine("BundleExtension:" + patchLog.Value.BundleExtension);
      sw.WriteLine("DirectoryName:" + patchLog.Value.DirectoryName);
      sw.WriteLine("MD5:" + patchLog.Value.MD5);
      sw.WriteLine();
    }
    sw.Write(string.Empty);
    sw.Close();
  }

  //取得bundle在本機端的儲存路徑, 路徑不在儲存資料夾內時傳回null
  private string GetLocalBundlePath(string directoryName, string bundleName, string bundleExtension)
  {
    // The base is the normalized form of SavePath + TargetName. For SavePath ".../Bundle/",
    // TargetName "android", directory "ui" and bundle "main" + ".unity3d", the result is
    // ".../Bundle/android/ui/main.unity3d".
    string basePath = Path.GetFullPath(SavePath + TargetName + "/");
    // The trailing separator stops a sibling folder such as "android2" from passing the prefix
    // test for "android".
    if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
      basePath += Path.DirectorySeparatorChar;
    string path = SavePath + TargetName + "/" + directoryName + "/" + bundleName + bundleExtension;
    // Ordinal prefix test on the normalized path: a directoryName that climbs with ".." above the
    // base folder yields null. The returned value is the unnormalized concatenation.
    if(!Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal))
      return null;
    return path;
  }

  /// <summary>
  /// Runs on the worker started by the download chains; the coroutine waits for it to stop before
  /// closing the stream.
  /// </summary>
  private void ThreadDecompressFileLZMA(object values)
  {
    //按照values的大小把他還原成object array
    object[] args = (object[])values;
    //转型string and stream
    LZMAHelper.DecompressFileLZMA((MemoryStream)args[0], (string)args[1]);
  }

  //比對patchlog中的資料與server的資料
  private void ThreadComparePatchLog()
  {
    // Removes log records for bundles the server no longer lists, deleting their files and the
    // parent folder if no files remain in it. It loops over a copy of the keys, so removing from
    // PatchLogs is allowed. An empty bundleInfos makes every record stale.
    if(PatchLogs.Count > 0)
    {
      List<string> Keys = new List<string>(PatchLogs.Keys);
      for(int i = Keys.Count-1;i>=0;i --)
      {
        BundleFileInfo fileinfo = new BundleFileInfo();
        bundleInfos.TryGetValue(Keys[i], out fileinfo);
        if(fileinfo == null)
        {//如果PatchLogs中的資料server並沒有時, 則更動PatchLog中的紀錄
          PatchLogInfo tempLog = PatchLogs[Keys[i]];
          string deletePath = GetLocalBundlePath(tempLog.DirectoryName, tempLog.BundleName, tempLog.BundleExtension);
          // A record whose path would resolve outside the bundle folder is dropped from the log
          // without touching the disk.
          if(deletePath != null)
            IOTools.DeleteFile(deletePath);
          PatchLogs.Remove(Keys[i]);
        }
      }
    }
  }

    /// <summary>
    /// Queues server bundles that have no log record, or whose recorded MD5 differs, and removes
    /// the differing records. This reads PatchLogs only, never the files.
    /// </summary>
    private void ThreadComparePatchLogFile()
  {
    if(PatchLogs.Count > 0)
    {
      foreach(KeyValuePair<string, BundleFileInfo> bundleInfo in bundleInfos)
      {
        //比對紀錄檔中是否存在
        PatchLogInfo patchLog = new PatchLogInfo();
        PatchLogs.TryGetValue(bundleInfo.Key, out patchLog);

        if(patchLog == null)
        {//如果版本記錄檔中並沒有時舊加進Downloadlist
          Downloadlist.Enqueue(bundleInfo.Value);
        }
        else if(!string.Equals(bundleInfo.Value.MD5,patchLog.MD5))
        {//或者
          //比對檔案中MD5與版本記錄檔中的紀錄MD5, 若記錄與實際檔案不合時, 加進Downloadlist等著被重新下載
          Downloadlist.Enqueue(bundleInfo.Value);
          PatchLogs.Remove(bundleInfo.Key);
        }
      }
    }
  }

  //比對server的資料與本機端的實體檔案
  private void ThreadCompareLocalFile()
  {
    // For each server bundle: a missing file is queued; a hash mismatch is queued and its record
    // removed; a match rebuilds the record from server data. A valid file with no record therefore
    // becomes logged.
    foreach(KeyValuePair<string, BundleFileInfo> bundleInfo in bundleInfos)
    {
      //取得bundle實體檔路徑
      string path = GetLocalBundlePath(bundleInfo.Value.DirectoryName, bundleInfo.Value.BundleName, bundleInfo.Value.BundleExtension);
      // File.Exists returns false for a null path, so a bundle whose path is rejected is queued
      // here and later skipped by the download chain.
      if(!File.Exists(path))
      {//如果本機端並沒有該檔案時舊加進Downloadlist
        Downloadlist.Enqueue(bundleInfo.Value);
      }
      else
      {
        //獲取本機端檔案的MD5值
        string fileMd5 = FileMD5Helper.GenerateFileMD5Upper(path);
        // Exact string comparison of the server MD5 with the hex text from FileMD5Helper.
        if(!string.Equals(bundleInfo.Value.MD5,fileMd5))
        {//或者比對伺服器MD5與本機端MD5, 若記錄與實際檔案不合時, 加進Downloadlist等著被重新下載
          Downloadlist.Enqueue(bundleInfo.Value);
          PatchLogs.Remove(bundleInfo.Key);
        }
        else
        {//如果都不是, 那至少記錄本版本記錄檔
          PatchLogInfo tempPatchLogInfo = new PatchLogInfo();

          tempPatchLogInfo.BundleName = bundleInfo.Value.BundleName;
          tempPatchLogInfo.BundleExtension = bundleInfo.Value.BundleExtension;
          tempPatchLogInfo.DirectoryName = bundleInfo.Value.DirectoryName;
          tempPatchLogInfo.MD5 = bundleInfo.Value.MD5;

          if(PatchLogs.ContainsKey(bundleInfo.Key))
            PatchLogs[bundleInfo.Key] = tempPatchLogInfo;
          else
            PatchLogs.Add(bundleInfo.Key, tempPatchLogInfo);
        }
      }
    }
  }

  /// <summary>
  /// Gets the asset bundle main asset. 給Lua用的方法
  /// </summary>
  /// <returns>The asset bundle main asset.</returns>
  /// <param name="FolderName">Folder name我猜就是資料夾名字</param>
  /// <param name="FileName">File name我猜就是檔案名字</param>
  /// <param name="type">Type.</param>
  public UnityEngine.Object GetAssetBundleMainAsset(string FolderName ,string FileName, System.Type type = null)
  {
    // Builds the key as TargetName_folder_file with leading slashes removed, then lowercases it:
    // "android", "/ui" and "Main" give "android_ui_main".
    string BundleName = Instance.TargetName +"_"+FolderName.TrimStart(new char[]{'/'}) + "_" + FileName;
    return GetAssetBundleMainAsset(BundleName.ToLower(), type);
  }

  /// <summary>
  /// Gets the asset bundle main asset.給Lua用的方法
  /// </summary>
  /// <returns>The asset bundle main asset.</returns>
  /// <param name="BundleName">Bundle name.</param>
  /// <param name="type">Type.</param>
  public UnityEngine.Object GetAssetBundleMainAsset(string BundleName, System.Type type = null)
  {
    // Returns null when the name is not in bundleInfos, the file is missing or its path is
    // rejected, or the bundle cannot be created.
    UnityEngine.Object obj = null;
    Resources.UnloadUnusedAssets();
    BundleFileInfo fileInfo = new BundleFileInfo();
    bundleInfos.TryGetValue(BundleName, out fileInfo);
    if(fileInfo != null)
    {
      string path = GetLocalBundlePath(fileInfo.DirectoryName, fileInfo.BundleName, fileInfo.BundleExtension);
      if(File.Exists(path))
      {
        byte[] bundleStream = File.ReadAllBytes(path);
        // Reads the whole file into memory and builds the bundle from those bytes synchronously.
        AssetBundle assetBundle = AssetBundle.CreateFromMemoryImmediate(bundleStream);
        if(assetBundle != null)
        {
          if(type == null)
            obj = assetBundle.Load(fileInfo.FileName);
          else
            obj = assetBundle.Load(fileInfo.FileName, type);
          // Unload(false) releases the bundle but keeps the loaded object alive, so every call
          // reads the file from disk again.
          assetBundle.Unload(false);
        }
      }

      /*
       * 記住, 這是給LUA用的方法, LUA在讀取時不會是利用streamasset的方式去讀取,
       * 所以這邊就不用判斷檔案有沒有抓到了
       */
    }
    return obj;
  }

  //比對記錄檔中的Bundle檔案內容和實體檔案中的內容是否一致, 不一致
  public bool CheckAssetBundle(string BundleName)
  {
    Debug.Log("CheckAssetBundle:"+BundleName);
    // The name is lowercased before lookup, so it matches only keys stored in lowercase.
    BundleName = BundleName.ToLower();
    //傳回true代表須要更新Bundle
    bool result = true;

    BundleFileInfo fileInfo = new BundleFileInfo();
    bundleInfos.TryGetValue(BundleName, out fileInfo);

    // Unknown names, rejected paths and missing files all count as needing an update. False is
    // returned only when the file exists and its hash equals the listed MD5.
    if(fileInfo != null)
    {
      string path = GetLocalBundlePath(fileInfo.DirectoryName, fileInfo.BundleName, fileInfo.BundleExtension);
      if(File.Exists(path))
      {
        string fileMD5 = FileMD5Helper.GenerateFileMD5Upper(path);
        if(string.Equals(fileInfo.MD5, fileMD5))
        {
          result = false;
        }
      }
    }
    return result;
  }

  /// <summary>
  /// Starts a WebClient download straight to the bundle's local path and returns at once. An
  /// unknown name or rejected path returns without ever invoking callback.
  /// </summary>
  public void DownloadAssetBundleAsync(string BundleName, Action<object,AsyncCompletedEventArgs> callback)
  {
    Debug.Log("DownloadAssetBundleAsync:"+BundleName);
    BundleName = BundleName.ToLower();
    string srcPath = string.Empty;
    string savePath = string.Empty;
    BundleFileInfo fileInfo = new BundleFileInfo();
    bundleInfos.TryGetValue(BundleName, out fileInfo);
    if(fileInfo != null)
    {
      srcPath = ServerUrl + PatchTargetName + "/" + fileInfo.DirectoryName + "/" + fileInfo.BundleName+fileInfo.BundleExtension;
      savePath = GetLocalBundlePath(fileInfo.DirectoryName, fileInfo.BundleName, fileInfo.BundleExtension);
      if(savePath == null)
      {
        Debug.LogError("Invalid bundle path: " + fileInfo.BundleName);
        return;
      }
      IOTools.DirectoryExists(savePath);
      WebClient wc = new WebClient();
      // Attached before the caller's callback, so it runs first and the log record already exists
      // when callback sees the result. It writes only on success.
      wc.DownloadFileCompleted += delegate(object sender, AsyncCompletedEventArgs e)
      {
        //成功下載檔案後會寫一份log檔案
        if(e.Error == null && !e.Cancelled)
          WritePatchLog(SavePath+PatchLogFileName,fileInfo.BundleName, fileInfo.BundleExtension, fileInfo.DirectoryName, fileInfo.MD5);
      };
      wc.DownloadFileCompleted += new AsyncCompletedEventHandler(callback.Invoke);
      Debug.Log("DownloadAssetBundleAsync!!!!!!!!!!!");
      wc.DownloadFileAsync(new Uri(srcPath), savePath);
    }
  }

  /// <summary>
  /// Blocking variant: it returns true once the file is saved, and false for unknown names,
  /// rejected paths or a WebException. Other exceptions reach the caller.
  /// </summary>
  public bool DownloadAssetBundle(string BundleName)
  {
    bool success = false;
    BundleName = BundleName.ToLower();
    string srcPath = string.Empty;
    string savePath = string.Empty;
    BundleFileInfo fileInfo = new BundleFileInfo();
    bundleInfos.TryGetValue(BundleName, out fileInfo);
    if(fileInfo != null)
    {
      try
      {
        srcPath = ServerUrl + PatchTargetName + "/" + fileInfo.DirectoryName + "/" + fileInfo.BundleName+fileInfo.BundleExtension;
        savePath = GetLocalBundlePath(fileInfo.DirectoryName, fileInfo.BundleName, fileInfo.BundleExtension);
        if(savePath == null)
        {
          Debug.LogError("Invalid bundle path: " + fileInfo.BundleName);
          return success;
        }
        IOTools.DirectoryExists(savePath);
        WebClient wc = new WebClient();
        wc.DownloadFile(srcPath, savePath);
        success = true;
        //成功下載檔案後會寫一份log檔案
        WritePatchLog(SavePath+PatchLogFileName,fileInfo.BundleName, fileInfo.BundleExtension, fileInfo.DirectoryName, fileInfo.MD5);
      }
      catch(System.Net.WebException ex)
      {
        Debug.LogError("DownloadAssetBundle:"+ex.ToString());
      }
    }
    return success;
  }
}
