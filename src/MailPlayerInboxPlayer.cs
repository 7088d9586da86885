/*
 * Runs a chat-style conversation view for one mail group, keyed by a group id and an arg id; group
 * 12 is the alliance thread and group 11 a player thread. Each Init variant sets the group, arg,
 * recipient and alliance fields. It then either asks the server to open the group or builds
 * directly from cached data. The list, new-mail and send-success events rebuild the rows from
 * Game.MailMgr.MailGroupList through InitPlayerMail, while the load-more event appends rows. Row
 * objects are pooled: ClearTransformParents deactivates them and GetFreePlayerMailList reactivates
 * one before creating another. Handlers are bound only while the object is enabled.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailPlayerInboxPlayer : MonoBehaviour
{
    public UILabel MailTypeLabel;
    public UIInput MailSendInput;
    public UIScrollView MailListPanelScroll;
    public GameObject PlayerMailTable;
    /// <summary>
    /// Cached in Awake and used by InitPlayerMail for repositioning.
    /// </summary>
    UITable _playerMailTable;
    /// <summary>
    /// 0 for alliance mail; the target role id for player mail, and it goes into
    /// OnClickMailSendBtn's request.
    /// </summary>
    long curSendRoleID;
    int curGroupId;
    long curArgId;

    /// <summary>
    /// True right after an Init call; every server event clears it before calling InitPlayerMail,
    /// which chooses its branch from it.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Set true in Awake and InitPlayerMail; when true, RefreshTable scrolls to vertical drag
    /// amount 1 instead of resetting.
    /// </summary>
    bool Down;

    GameObject playerMailPrefab;
    /// <summary>
    /// Rows shown now, in add order; its Count is the offset for loading more.
    /// </summary>
    List<MailPlayerInboxPlayerList> PlayerMInfoList = new List<MailPlayerInboxPlayerList>();

    bool isAllianceMail;
    bool isSendSuccess = true;

    /// <summary>
    /// Every row ever created, the pool GetFreePlayerMailList draws from.
    /// </summary>
    List<MailPlayerInboxPlayerList> totalList = new List<MailPlayerInboxPlayerList>();


    void Awake()
    {
        playerMailPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxPlayerList");
        if (PlayerMailTable != null)
        {
            _playerMailTable = PlayerMailTable.GetComponent<UITable>();
        }
        Down = true;
    }

    void OnEnable()
    {
        Game.Instance.MailNewEvent += new Game.OnMailNew(S2CNewMailList);
        Game.Instance.MailList += new Game.OnMailList(S2CPlayerMailList);
        Game.Instance.MailSend += new Game.OnMailSend(S2CMailSendSuccess);
        Game.Instance.MailListLoadMore += new Game.OnMailListLoadMore(S2CMailLoadMore);
    }

    void OnDisable()
    {
        Game.Instance.MailNewEvent -= new Game.OnMailNew(S2CNewMailList);
        Game.Instance.MailList -= new Game.OnMailList(S2CPlayerMailList);
        Game.Instance.MailSend -= new Game.OnMailSend(S2CMailSendSuccess);
        Game.Instance.MailListLoadMore -= new Game.OnMailListLoadMore(S2CMailLoadMore);
    }

    void Start()
    {

    }

    /// <summary>
    /// Clears the input on any send reply, but rebuilds only when the sent mail belongs to this
    /// view's group and arg.
    /// </summary>
    void S2CMailSendSuccess(S2CMaillInfo ays)
    {
        if (MailSendInput != null)
        {
            MailSendInput.value = string.Empty;
        }
        isInit = false;
        LittleLoading.Close();
        if (ays.group == curGroupId && ays.arg == curArgId)
        {
            isSendSuccess = true;
            InitPlayerMail();
        }
    }

    /// <summary>
    /// Any new mail in groups 11 or 12 triggers a reopen request and an immediate rebuild from
    /// cache, even for a different arg.
    /// </summary>
    void S2CNewMailList(S2CMaillInfo info)
    {
        if ((info.group == 11) || (info.group == 12))
        {
            isInit = false;
            LittleLoading.Open(10);
            GameSendMsg.C2S_MailOpenAll2(curGroupId, curArgId);
            InitPlayerMail();
        }
    }

    void S2CPlayerMailList()
    {
        isInit = false;
        LittleLoading.Close();
        InitPlayerMail();
    }

    /// <summary>
    /// Group 12 is treated as alliance mail with no recipient id; any other group uses argId as the
    /// recipient.
    /// </summary>
    public void Init(S2CMaillInfo mailInfo, int groupId, long argId)
    {
        curGroupId = groupId;
        curArgId = argId;
        if (curGroupId == 12)
        {
            curSendRoleID = 0;
            isAllianceMail = true;
            Game.MailMgr.IsOpenAllianceMail = true;
        }
        else
        {
            curSendRoleID = argId;
            isAllianceMail = false;
            Game.MailMgr.IsOpenAllianceMail = false;
        }
        // The header shows the recipient when the local role sent the mail, otherwise the sender
        // prefixed by an alliance in parentheses, e.g. "(ABC)Name".
        if (mailInfo.fromer_id == Game.Instance.ClientRoleInfo.role_id)
        {
            MailTypeLabel.text = mailInfo.to;
        }
        else
        {
            if (mailInfo.from_alliance != string.Empty)
            {
                MailTypeLabel.text = "(" + mailInfo.from_alliance + ")" + mailInfo.from;
            }
            else
            {
                MailTypeLabel.text = mailInfo.from;
            }
        }
        isInit = true;
        sendmessage();
        Game.MailMgr.IsOpenPlayerMail = true;
    }
    /// <summary>
    /// The loading view opened here is closed by the list reply in S2CPlayerMailList.
    /// </summary>
    void sendmessage()
    {
        LittleLoading.Open(10);
        GameSendMsg.MailGroupOpen(curGroupId, curArgId);
    }

    public void InitSendPlayer(string sendName, string sendTag, long roleId)
    {
        isAllianceMail = false;
        isInit = true;
        curGroupId = 11;
        curArgId = roleId;
        curSendRoleID = roleId;
        if (sendName != string.Empty)
        {
            string sendInfo = (string.IsNullOrEmpty(sendTag) ? "" : "(" + sendTag + ")") + sendName;
            MailTypeLabel.text = sendInfo;
        }
        sendmessage();
        Game.MailMgr.IsOpenPlayerMail = true;
        Game.MailMgr.IsOpenAllianceMail = false;
    }

    /// <summary>
    /// Unlike the other Init variants, this one sends no open request and builds straight from the
    /// cached group.
    /// </summary>
    public void InitSendAlliance(string allianceName, long argId)
    {
        isAllianceMail = true;
        isInit = true;
        curGroupId = 12;
        curArgId = argId;
        curSendRoleID = 0;
        if (allianceName != string.Empty)
        {
            MailTypeLabel.text = allianceName;
        }
        Game.MailMgr.IsOpenPlayerMail = true;
        Game.MailMgr.IsOpenAllianceMail = true;
        InitPlayerMail();
    }

    /// <summary>
    /// Requests more only when at least 10 rows are shown and fewer than MailMgr's count for the
    /// group; e.g. 10 shown of 25 asks from offset 10.
    /// </summary>
    void ClickLoadMore()
    {
        if (PlayerMInfoList.Count >= 10)
        {
            if (PlayerMInfoList.Count < Game.MailMgr.GetGroupCountByType(curGroupId, curArgId))
            {
                LittleLoading.Open(10);
                GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, PlayerMInfoList.Count);
            }
        }
    }

    /// <summary>
    /// Appends rows after the existing ones without clearing, then repositions.
    /// </summary>
    void S2CMailLoadMore(S2CGroupMail ays)
    {
        LittleLoading.Close();
        int canloop = PlayerMInfoList.Count + 1;
       
        foreach (S2CMaillInfo mailInfo in ays.mails)
        {
            MailPlayerInboxPlayerList mailPlayerList = GetFreePlayerMailList();
            mailPlayerList.InitPlayerMail(mailInfo, isAllianceMail);
            PlayerMInfoList.Add(mailPlayerList);
                canloop++;
        }
        PlayerMailTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Hides all rows and looks up the group matching curGroupId and curArgId; if none matches, the
    /// view stays empty. The table is then laid out and scrolled.
    /// </summary>
    void InitPlayerMail()
    {
        ClearTransformParents();
        PlayerMInfoList.Clear();
        int canloop = 1;
        List<S2CMaillInfo> GetMailList = null;
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> key in Game.MailMgr.MailGroupList)
        {
            if (curGroupId == key.Key.GroupId && curArgId == key.Key.ArgId)
            {
                GetMailList = key.Value.GroupMail.mails;
            }
        }
        if (GetMailList != null)
        {
            if (isInit == false)
            {
                foreach (S2CMaillInfo mailInfo in GetMailList)
                {
                    MailPlayerInboxPlayerList mailPlayerList = GetFreePlayerMailList();
                    mailPlayerList.InitPlayerMail(mailInfo, isAllianceMail);
                    PlayerMInfoList.Add(mailPlayerList);
                        canloop++;
                }
            }
            else
            {
                if (canloop < 10)
                {
                    foreach (S2CMaillInfo mailInfo in GetMailList)
                    {
                        MailPlayerInboxPlayerList mailPlayerList = GetFreePlayerMailList();
                        mailPlayerList.InitPlayerMail(mailInfo, isAllianceMail);
                        PlayerMInfoList.Add(mailPlayerList);
                        canloop++;
                    }
                }
            }
        }  
        Down = true;  
        _playerMailTable.Reposition();
        // The 0.1 s delay lets the table's reposition settle before the scroll view is moved.
        Invoke("RefreshTable", 0.1f);
    }

    void RefreshTable()
    {
        
        if (Down)
        {
            // When the content fits without scrolling, the view is reset instead of dragged.
            if (MailListPanelScroll.shouldMoveVertically)
            {
                MailListPanelScroll.SetDragAmount(0.0f, 1.0f, false);
            }
            else
            {
                MailListPanelScroll.ResetPosition();
            }
            
        }
        else
        {
            MailListPanelScroll.ResetPosition();
        }
    }

    /// <summary>
    /// Rows are deactivated, not destroyed, so GetFreePlayerMailList can reuse them.
    /// </summary>
    void ClearTransformParents()
    {
        if (PlayerMailTable.transform.childCount > 0)
        {
            for (int i = 0; i < PlayerMailTable.transform.childCount; i++)
            {
                PlayerMailTable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first inactive pooled row, skipping entries that compare null, such as destroyed
    /// objects; only when none is free does it create a row and add it to the pool.
    /// </summary>
    MailPlayerInboxPlayerList GetFreePlayerMailList()
    {
        foreach (MailPlayerInboxPlayerList key in totalList)
        {
            if (key != null && !key.gameObject.activeSelf)
            {
                key.gameObject.SetActive(true);
                return key;
            }
        }

        GameObject mailObj = NGUITools.AddChild(PlayerMailTable, playerMailPrefab);
        MailPlayerInboxPlayerList mailList = mailObj.GetComponent<MailPlayerInboxPlayerList>();
        totalList.Add(mailList);

        return mailList;
    }

    /// <summary>
    /// Empty text gets a message instead of a request; player mail sends type 1 with the recipient
    /// id, and alliance mail sends type 2 with 0.
    /// </summary>
    public void OnClickMailSendBtn()
    {
        if (MailSendInput.value == string.Empty)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-20013, false);
        }
        else
        {
            if (!isAllianceMail)
            {
                LittleLoading.Open(10);
                GameSendMsg.MailSend(1, curSendRoleID, string.Empty, MailSendInput.value);
            }
            else
            {
                LittleLoading.Open(10);
                GameSendMsg.MailSend(2, 0, string.Empty, MailSendInput.value);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation only when unsent text is present; both paths clear the player flag,
    /// and they clear the alliance flag only for group 12.
    /// </summary>
    public void OnClickCloseBtn()
    {
        if (MailSendInput.value != string.Empty)
        {
            MessageCase messageCase = new MessageCase();
            messageCase.Show(ExlDataMgr.GetText(1442), WorldUIMain.Instance.CenterCityUI,
             new MessageCase.OnOK(OnClickCloseBtn2));
        }
        else
        {
            Game.MailMgr.IsOpenPlayerMail = false;
            if (curGroupId == 12)
            {
                Game.MailMgr.IsOpenAllianceMail = false;
            }
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    void OnClickCloseBtn2(System.Object obj)
    {
        Game.MailMgr.IsOpenPlayerMail = false;
        if (curGroupId == 12)
        {
            Game.MailMgr.IsOpenAllianceMail = false;
        }
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }


    /// <summary>
    /// Strips newlines; past 120 characters it only shows a message and leaves the text, e.g. 130
    /// characters still stay in the input.
    /// </summary>
    public void CheckInputFinishLength()
    {
        if (MailSendInput.value == string.Empty)
        {
            return;
        }
        MailSendInput.value = MailSendInput.value.Replace("\n", string.Empty);
        if (MailSendInput.value.Length > 120)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11216, false);
        }
    }
}
