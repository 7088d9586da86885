using UnityEngine;

/// <summary>
/// The message box: a text with OK, or with OK and Cancel, shown under a parent (the UI camera
/// when none). Either button closes the box first, then calls its callback with its object.
/// </summary>
public class MessageCase
{
    public delegate void OnOK(object obj);

    /// <summary>
    /// A box with the text and OK only.
    /// </summary>
    public void ShowSingleBtn(string text, GameObject parent = null, OnOK onOK = null, object obj = null)
    {
        GameObject box = Open(text, parent);
        box.transform.Find("CancelBtn").gameObject.SetActive(false);
        SetButton(box, "OkBtn", onOK, obj);
    }

    /// <summary>
    /// A box with OK and Cancel. okText, when not empty, replaces the OK button's label; cost, when
    /// not 0, is the gold that OK spends, asked under the text.
    /// </summary>
    public void Show(string text, GameObject parent, OnOK onOK, OnOK onCancel = null, object okObj = null, object cancelObj = null, string okText = "", int cost = 0)
    {
        GameObject box = Open(cost == 0 ? text : text + "\n" + string.Format(ExlDataMgr.GetText(222), cost), parent);
        if (!string.IsNullOrEmpty(okText))
        {
            box.transform.Find("OkBtn/Label").GetComponent<UILabel>().text = okText;
        }
        SetButton(box, "OkBtn", onOK, okObj);
        SetButton(box, "CancelBtn", onCancel, cancelObj);
    }

    private GameObject Open(string text, GameObject parent)
    {
        if (parent == null)
        {
            parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        }
        GameObject box = NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/MessageCase", false, true, true));
        box.transform.Find("Text").GetComponent<UILabel>().text = text;
        return box;
    }

    private void SetButton(GameObject box, string path, OnOK callback, object obj)
    {
        UIEventListener.Get(box.transform.Find(path).gameObject).onClick = go =>
        {
            Object.Destroy(box);
            if (callback != null)
            {
                callback(obj);
            }
        };
    }
}
