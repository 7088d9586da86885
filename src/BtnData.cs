using UnityEngine;

/// <summary>
/// One open UI on WorldUIMain's stacks: the object, how it was opened and when.
/// </summary>
public class BtnData
{
    public enum OpenUIType
    {
        TypePanel,
        TypeWinObj,
        TypeWindow,
    }

    public GameObject UI;
    public OpenUIType Type;
    /// <summary>
    /// What the opener handed along with it, or null.
    /// </summary>
    public object Data;
    /// <summary>
    /// Time.realtimeSinceStartup when it was opened.
    /// </summary>
    public float pushTime;

    public BtnData(GameObject ui, OpenUIType type, object data)
    {
        UI = ui;
        Type = type;
        Data = data;
        pushTime = Time.realtimeSinceStartup;
    }
}
