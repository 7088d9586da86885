using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// The inbox: one row a mail group (from RowTemplate: Title, Count and NoRead labels), made from
/// Game.MailMgr's groups and made again when they or their counts change. Deleting a mail takes it
/// off its group's count at once; a group left with no mail goes from the list. A click on a
/// player's conversation (group 11, 12) reads it and opens it (MailPlayerInboxPlayer); a click on
/// another group asks for its mails and lists them (from MailTemplate: Title, From, Unread), and a
/// click on one of them reads it and opens it (MailMgr.ClickOpenMail).
/// </summary>
public class MailGroupUI : MonoBehaviour
{
    public static MailGroupUI Instance;

    public UIGrid GroupGrid;
    public GameObject RowTemplate;
    public UIGrid MailGrid;
    public GameObject MailTemplate;

    /// <summary>
    /// The group whose mails are listed (null none).
    /// </summary>
    private MailGroupKey shownGroup;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Game.Instance.MailGroupListEvt += Refresh;
        Game.Instance.MailCountEvt += Refresh;
        Game.Instance.MailList += Refresh;
        Refresh();
    }

    private void OnDisable()
    {
        Game.Instance.MailGroupListEvt -= Refresh;
        Game.Instance.MailCountEvt -= Refresh;
        Game.Instance.MailList -= Refresh;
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
            row.transform.Find("Title").GetComponent<UILabel>().text = GroupTitle(pair.Value.CurShowInfo);
            row.transform.Find("Count").GetComponent<UILabel>().text = pair.Value.InGroupCount.ToString();
            row.transform.Find("NoRead").GetComponent<UILabel>().text = pair.Value.InGrouNoReadCount.ToString();
            MailGroupKey key = pair.Key;
            UIEventListener.Get(row).onClick = delegate (GameObject go) { OpenGroup(key); };
        }
        GroupGrid.Reposition();
        NGUITools.ClearChildren(MailGrid.transform);
        if (shownGroup != null && Game.MailMgr.MailGroupList.ContainsKey(shownGroup))
        {
            foreach (S2CMaillInfo mail in Game.MailMgr.MailGroupList[shownGroup].GroupMail.mails)
            {
                GameObject row = NGUITools.AddChild(MailGrid.gameObject, MailTemplate);
                row.SetActive(true);
                row.transform.Find("Title").GetComponent<UILabel>().text = GroupTitle(mail);
                row.transform.Find("From").GetComponent<UILabel>().text = mail.from;
                row.transform.Find("Unread").gameObject.SetActive(mail.state == 0 || mail.have_reward);
                S2CMaillInfo shown = mail;
                UIEventListener.Get(row).onClick = delegate (GameObject go) { OpenMail(shown); };
            }
        }
        MailGrid.Reposition();
    }

    /// <summary>
    /// A mail's title; a player's mail has none and shows the other player's name.
    /// </summary>
    private string GroupTitle(S2CMaillInfo mail)
    {
        if (mail == null)
        {
            return string.Empty;
        }
        if (!string.IsNullOrEmpty(mail.title))
        {
            return mail.title;
        }
        return mail.fromer_id == Game.Instance.ClientRoleInfo.role_id ? mail.to : mail.from;
    }

    private void OpenGroup(MailGroupKey key)
    {
        if (key.GroupId == 11 || key.GroupId == 12)
        {
            MailGroupInfo group = Game.MailMgr.MailGroupList[key];
            GameSendMsg.C2S_MailOpenAll2(key.GroupId, key.ArgId);
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxPlayer", 0);
            if (go == null)
            {
                return;
            }
            go.GetComponent<MailPlayerInboxPlayer>().Init(group.CurShowInfo, key.GroupId, key.ArgId);
            return;
        }
        shownGroup = key;
        LittleLoading.Open(10f);
        GameSendMsg.MailGroupOpen(key.GroupId, key.ArgId);
    }

    private void OpenMail(S2CMaillInfo mail)
    {
        GameSendMsg.MailRead(mail.id);
        Game.MailMgr.ClickOpenMail(mail);
    }
}
