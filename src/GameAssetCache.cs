using UnityEngine;

/// <summary>
/// Loads the game's prefabs, textures and bundles.
/// </summary>
public class GameAssetCache
{
    public static Object LoadPrefab(string path, bool fromBundle = true, bool cache = true, bool sync = true)
    {
        return Resources.Load(path);
    }

    /// <summary>
    /// A sound by its path under Resources.
    /// </summary>
    public static AudioClip LoadAudioClip(string path, bool fromBundle = true, bool cache = true, bool sync = true)
    {
        return Resources.Load<AudioClip>(path);
    }

    public static Texture LoadTexture(string path, bool fromBundle = true, bool cache = true, bool sync = true)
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

    /// <summary>
    /// The sprite behind an item of the quality (the ItemQuality column) in tips and reward rows.
    /// </summary>
    public static string GetQualityTipBg(int quality)
    {
        return "TY-pinzhidi_" + quality;
    }

    /// <summary>
    /// The sprite behind an item of the quality (the ItemQuality column) in item slots.
    /// </summary>
    public static string GetQualityBgItem(int quality)
    {
        return "TY-pinzhikuang_" + quality;
    }

    /// <summary>
    /// The texture that marks a pirate fleet of the given size on the world map.
    /// </summary>
    public static string GetPirateMarkIcon(int num)
    {
        return "Textures/World/PirateMark" + num;
    }
}
