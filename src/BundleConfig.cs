using UnityEngine;

/// <summary>
/// Where downloaded bundles and data files are kept on the device.
/// </summary>
public class BundleConfig
{
    public static string LOCAL_RESOURCE_PATH = Application.persistentDataPath + "/";
}
