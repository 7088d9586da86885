using UnityEngine;

/// <summary>
/// A full-screen blocker that takes every touch while a window moves or a scene step runs.
/// There is one, made under the UI camera on first use.
/// </summary>
public class BackPanel : MonoBehaviour
{
    private static GameObject panel;

    public static void Open()
    {
        if (panel == null)
        {
            GameObject parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            panel = NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/BackPanel", false, true, true));
        }
        panel.SetActive(true);
    }

    public static void Close()
    {
        if (panel != null)
        {
            panel.SetActive(false);
        }
    }
}
