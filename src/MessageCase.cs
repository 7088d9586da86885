using UnityEngine;

/// <summary>
/// The message box: a text and an OK button, shown under a parent (the UI camera when none).
/// </summary>
public class MessageCase
{
    public delegate void OnOK(object obj);

    /// <summary>
    /// OK closes the box, then calls onOK with obj.
    /// </summary>
    public void ShowSingleBtn(string text, GameObject parent, OnOK onOK = null, object obj = null)
    {
        if (parent == null)
        {
            parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        }
        GameObject box = NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/MessageCase", false, true, true));
        box.transform.Find("Text").GetComponent<UILabel>().text = text;
        UIEventListener.Get(box.transform.Find("OkBtn").gameObject).onClick = go =>
        {
            Object.Destroy(box);
            if (onOK != null)
            {
                onOK(obj);
            }
        };
    }
}
