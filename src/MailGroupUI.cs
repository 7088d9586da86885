using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inbox: one row a mail group (from RowTemplate: Title, Count and NoRead labels), made from
/// Game.MailMgr's groups. Deleting a mail takes it off its group's count at once; a group left
/// with no mail goes from the list.
/// </summary>
public class MailGroupUI : MonoBehaviour
{
    public static MailGroupUI Instance;

    public UIGrid GroupGrid;
    public GameObject RowTemplate;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Refresh();
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// A mail of the group is being deleted.
    /// </summary>
    public void DeleteClickAfter(int groupId, long argId)
    {
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> pair in Game.MailMgr.MailGroupList)
        {
            if (pair.Key.GroupId == groupId && pair.Key.ArgId == argId)
            {
                pair.Value.InGroupCount = System.Math.Max(0, pair.Value.InGroupCount - 1);
                if (pair.Value.InGroupCount == 0)
                {
                    Game.MailMgr.DeleteMailGroup(groupId, argId);
                }
                break;
            }
        }
        Refresh();
    }

    private void Refresh()
    {
        NGUITools.ClearChildren(GroupGrid.transform);
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> pair in Game.MailMgr.MailGroupList)
        {
            GameObject row = NGUITools.AddChild(GroupGrid.gameObject, RowTemplate);
            row.SetActive(true);
            row.transform.Find("Title").GetComponent<UILabel>().text = pair.Value.CurShowInfo == null ? string.Empty : pair.Value.CurShowInfo.title;
            row.transform.Find("Count").GetComponent<UILabel>().text = pair.Value.InGroupCount.ToString();
            row.transform.Find("NoRead").GetComponent<UILabel>().text = pair.Value.InGrouNoReadCount.ToString();
        }
        GroupGrid.Reposition();
    }
}
