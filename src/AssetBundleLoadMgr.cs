/*
 * Loads single assets from local bundle files and keeps each loaded main asset in a dictionary
 * keyed by asset name. A lookup checks the dictionary first. On a miss it opens the .ab file under
 * LOCAL_RESOURCE_PATH, stores the bundle's main asset and unloads the bundle. The static Instance
 * is assigned in Awake, so it is null before then.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AssetBundleLoadMgr : MonoBehaviour
{
    private static AssetBundleLoadMgr _Instance;
    

    private Dictionary<string, UnityEngine.Object> _dictLocalCatchs = new Dictionary<string, UnityEngine.Object>();

    void Awake()
    {
        _Instance = this;
    }

    public static AssetBundleLoadMgr Instance
    {
        get
        {
            return _Instance;
        }
    }

    public UnityEngine.Object LoadBundleResource(string assetName)
    {
        UnityEngine.Object localBundle = FindBundleInCache(assetName, false);
        if (localBundle != null)
        {
            return localBundle;
        }

        AssetBundle ab = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + assetName + ".ab");
        if (ab == null)
            return null;
        localBundle = ab.mainAsset;

        if (!_dictLocalCatchs.ContainsKey(assetName))
            _dictLocalCatchs.Add(assetName, localBundle);

        // Unloading with false frees the bundle but keeps the already loaded main asset, so the
        // cached object stays usable.
        ab.Unload(false);
        return localBundle;
    }

    public UnityEngine.Object FindBundleInCache(string assetName, bool destoryInCacheBundle)
    {
        UnityEngine.Object bundle = null;
        _dictLocalCatchs.TryGetValue(assetName, out bundle);
        // With true, the entry is removed but still returned, so the caller gets the object and
        // the cache no longer holds it.
        if (destoryInCacheBundle)
            _dictLocalCatchs.Remove(assetName);

        return bundle;
    }

    public void DestoryAllBundle(bool unloadAllLoadObjects)
    {
        if (_dictLocalCatchs == null) return;
        _dictLocalCatchs.Clear();
    }
}
