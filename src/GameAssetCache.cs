using UnityEngine;

/// <summary>
/// Loads the game's prefabs, textures and bundles.
/// </summary>
public class GameAssetCache
{
    public static Object LoadPrefab(string path, bool fromBundle, bool cache, bool sync)
    {
        return Resources.Load(path);
    }

    public static Texture LoadTexture(string path, bool fromBundle, bool cache, bool sync)
    {
        return Resources.Load<Texture>(path);
    }

    /// <summary>
    /// Starts reading a downloaded bundle from the device.
    /// </summary>
    public static WWW Read(string asset)
    {
        return new WWW("file://" + BundleConfig.LOCAL_RESOURCE_PATH + asset);
    }
}
