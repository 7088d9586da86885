using UnityEngine;

/// <summary>
/// The description tip: a title and a text shown next to what the player presses, closed on
/// release. There is one, made under the UI camera on first use.
/// </summary>
public class DesTipMgr : MonoBehaviour
{
    public UILabel TitleLab;
    public UILabel ContentLab;

    private static DesTipMgr tip;
    private static GameObject kezhiTip;

    /// <summary>
    /// Shows the tip at target's position moved by offset. The title shows only when showTitle
    /// is set. With followTarget the tip hangs under target and moves with it; otherwise it
    /// stays where it opened.
    /// </summary>
    public static void OnenTip(string title, string content, GameObject target, Vector3 offset, bool showTitle = false, bool followTarget = false)
    {
        GameObject root = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        if (tip == null)
        {
            GameObject go = NGUITools.AddChild(root, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/DesTip", false, true, true));
            tip = go.GetComponent<DesTipMgr>();
        }
        tip.transform.parent = followTarget ? target.transform : root.transform;
        tip.transform.position = target.transform.position;
        tip.transform.localPosition += offset;
        tip.TitleLab.gameObject.SetActive(showTitle);
        tip.TitleLab.text = title;
        tip.ContentLab.text = content;
        tip.gameObject.SetActive(true);
    }

    public static void CloseTip()
    {
        if (tip != null)
        {
            tip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the chart of which ship type counters which (Prefabs/CommonPrefab/DesTipKezhi) at
    /// target's position moved by offset.
    /// </summary>
    public static void OpenKezhiTip(GameObject target, Vector3 offset)
    {
        if (kezhiTip == null)
        {
            GameObject root = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            kezhiTip = NGUITools.AddChild(root, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/DesTipKezhi", false, true, true));
        }
        kezhiTip.transform.position = target.transform.position;
        kezhiTip.transform.localPosition += offset;
        kezhiTip.SetActive(true);
    }

    public static void CloseTip_kezhi()
    {
        if (kezhiTip != null)
        {
            kezhiTip.SetActive(false);
        }
    }
}
