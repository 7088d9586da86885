/*
 * Queues batches of bundle downloads and runs them one batch at a time from Update. Download
 * appends a batch. When no batch is running, Update starts the first one, creating a tracking slot
 * and a coroutine for each asset, with all coroutines sharing a counter capped at 100. Update then
 * polls until no slot is marked loading, removes the batch, calls its callback with the user data
 * and clears the slots. Downloaded bundles share a name-keyed cache with LoadBundleResource and
 * stay loaded until DestroyBundle or DestoryAllBundle unloads them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;


public class BundleDownLoadMgr : MonoBehaviour
{
    public delegate void DownLoadCallbackDel(object userData);

    public class ResLoadInfo
    {
        public List<string> assets = new List<string>();
        public DownLoadCallbackDel callbackDel;
        public bool useLocal;
        public object userData;
    }

    /// <summary>
    /// Per-coroutine slot: _cout counts the assets that coroutine finished, and _inLoading is true
    /// while it runs.
    /// </summary>
    public class DownloadInfo
    {
        public int _cout;
        public bool _inLoading;
    }

    private bool _bInLoading;
    private ResLoadInfo _currentLoadInfo;

    private int _CurrentThreadCount;

    public static BundleDownLoadMgr Instance = null;

    private Dictionary<string, AssetBundle> _dictLocalCatchs = new Dictionary<string, AssetBundle>();

    private LinkedList<ResLoadInfo> mResLoadInfos =
        new LinkedList<ResLoadInfo>();

    /// <summary>
    /// Upper bound on coroutines running at once; _CurrentThreadCount goes up when one starts and
    /// down when it ends.
    /// </summary>
    private int _MaxThreadCount = 100;

    ////线程下载资源所需的list 
    private List<DownloadInfo> _threadIndownList = new List<DownloadInfo>();

    private List<string>  CurrentAssetList = new List<string>();

    /// <summary>
    /// Nothing starts here; the batch waits in the queue until Update finds no batch in progress.
    /// The assets list is stored rather than copied and is emptied as its downloads finish.
    /// </summary>
    public void Download(List<string> assets, //要加载的资源列表
        DownLoadCallbackDel callbackDel, object userData,bool useLocal=true)
    {
        ResLoadInfo loadInfo = new ResLoadInfo();

        loadInfo.assets = assets;

        loadInfo.callbackDel = callbackDel;
        loadInfo.useLocal = useLocal;
        loadInfo.userData = userData;

        mResLoadInfos.AddLast(loadInfo);
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // Only the first queued batch is started, and it stays queued until its completion is
        // handled below, so later batches wait their turn.
        if (_bInLoading == false && mResLoadInfos.Count > 0)
        {
            //线程下载
            ThreadDownload(mResLoadInfos.First.Value);
        }

        //如果当前正在下载
        if (_bInLoading == true)
        {
            // An empty slot list also counts as over, so a batch with no assets completes and
            // calls back within the same Update call that started it.
            if (IsDownloadOver() == true)
            {
                //从链表中移除
                if(mResLoadInfos!=null && mResLoadInfos.Contains(_currentLoadInfo)==true)
                    mResLoadInfos.Remove(_currentLoadInfo);

                //执行回调  结束时执行回调
                if (_currentLoadInfo.callbackDel != null)
                    _currentLoadInfo.callbackDel(_currentLoadInfo.userData);

                _bInLoading = false;
                _currentLoadInfo = null;

                _threadIndownList.Clear();
                _threadIndownList = new List<DownloadInfo>();

            }
            // While a batch is loading, Update returns here whether or not it finished, so the
            // next batch starts no earlier than the following frame.
            return;
        }
    }

    private void ThreadDownload(ResLoadInfo downLoadUnit)//每次加载
    {
        _bInLoading = true;
        // Slots are added in the same order the coroutines start, so slot i belongs to the
        // coroutine started for index i.
        _threadIndownList = new List<DownloadInfo>();

        _currentLoadInfo = downLoadUnit;
        CurrentAssetList = downLoadUnit.assets;
        // One slot and one coroutine per asset; for three assets, three coroutines start and each
        // receives the full list.
        for (int i = 0; i < CurrentAssetList.Count; i++)//CurrentAssetList 代表文件列表 
        {
            _threadIndownList.Add(new DownloadInfo());
            //创建下载线程
            BeginCreateThread(CurrentAssetList, i);
        }
    }

    private void BeginCreateThread(List<string> assets, int threadid)//线程创建 
    {
        //如果当前线程小于规定的线程
        if (_CurrentThreadCount < _MaxThreadCount)
        {
            _CurrentThreadCount++;

            StartCoroutine(DoThreadDownLoad(assets, threadid));
        }
    }

    IEnumerator DoThreadDownLoad(List<string> assets,int threadId)
    {
        _threadIndownList[threadId]._inLoading = true;

        // Iterates over a copy because finished assets are removed from CurrentAssetList, which is
        // the same list passed in; assets already cached are skipped without a request.
        foreach (string asset in new List<string>(assets))
        {
            if (_dictLocalCatchs.ContainsKey(asset))
                continue;

            WWW www =GameAssetCache.Read(asset);//下载方式 加载资源
            // Yielding the WWW suspends this coroutine until the request completes; a failed
            // request is logged and not cached, but it is still counted and removed from the list.
            yield return www;
            if (www.error != null)
            {
                Debug.Log("DownLoad Error: " + www.error);
            }
            else
            {
                if(!_dictLocalCatchs.ContainsKey(asset))
                    _dictLocalCatchs.Add(asset, www.assetBundle);
            }

            _threadIndownList[threadId]._cout += 1;
            www.Dispose();
            www = null;
            Debug.Log("DownLoad : asset=" + asset);

            CurrentAssetList.Remove(asset);
        }

        // Only this slot ends here; other slots keep running until they clear their own loading
        // flags.
        _CurrentThreadCount--;
        _threadIndownList[threadId]._inLoading = false;

        // If assets remain in the shared list, the same slot index is reused for a new coroutine,
        // provided the cap allows one.
        if (CurrentAssetList != null && CurrentAssetList.Count != 0)
        {
            BeginCreateThread(CurrentAssetList, threadId);
        }
    }

    /// <summary>
    /// A batch is finished when no slot has _inLoading set; a null or empty slot list also counts
    /// as finished.
    /// </summary>
    private bool IsDownloadOver()
    {
        if (_threadIndownList != null && _threadIndownList.Count > 0)
        {
            foreach (DownloadInfo downloadInfo in _threadIndownList)
            {
                if (downloadInfo._inLoading == true)
                    return false;
            }
        }

        return true;
    }

    public UnityEngine.Object LoadBundleResource(string assetName)
    {
        // Unlike AssetBundleLoadMgr, this keeps the bundle itself cached and loaded, and reads its
        // mainAsset on each call.
        AssetBundle bundle = FindBundleInCache(assetName, false);
        if (bundle != null)
            return bundle.mainAsset;

        bundle = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + assetName + ".ab");
        if (bundle == null)
            return null;
        if (!_dictLocalCatchs.ContainsKey(assetName))
            _dictLocalCatchs.Add(assetName, bundle);

        UnityEngine.Object obj = bundle.mainAsset;
        return bundle.mainAsset;
    }

    public AssetBundle FindBundleInCache(string assetName, bool destoryInCacheBundle)
    {
        AssetBundle bundle = null;
        _dictLocalCatchs.TryGetValue(assetName, out bundle);
        if (destoryInCacheBundle)
            _dictLocalCatchs.Remove(assetName);

        return bundle;
    }

    /// <summary>
    /// Unloads every cached bundle with the given flag before clearing the cache; true also
    /// destroys the objects loaded from those bundles.
    /// </summary>
    public void DestoryAllBundle(bool unloadAllLoadObjects)
    {
        if (_dictLocalCatchs == null) return;
        foreach (KeyValuePair<string, AssetBundle> keyValue in _dictLocalCatchs)
        {
            AssetBundle bundle = keyValue.Value;
            if (bundle != null)
                bundle.Unload(unloadAllLoadObjects);
        }
        _dictLocalCatchs.Clear();
    }

    public void DestroyBundle(string assetName, bool unloadAllLoadObjects)
    {
        if (_dictLocalCatchs.ContainsKey(assetName))
        {
            AssetBundle bundle = _dictLocalCatchs[assetName];
            if (bundle != null)
                bundle.Unload(unloadAllLoadObjects);

            _dictLocalCatchs.Remove(assetName);
        }
    }
}
