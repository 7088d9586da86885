using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailMgr
{

    public int InboxCount = 0;
    public int ReportsCount = 0;
    public long MailSaveId = 0;
    public string MailSendName = string.Empty;
    public string MailSendSub = string.Empty;
    public string MailSendDesc = string.Empty;
    public int MailTip = 1;
    private bool _isOpenByGroupList = false;
    public int MailIndex = 0;
    private bool _InboxIsFristOpen = true;
    private bool _reportIsFristOpen = true;
    public bool InboxIsFristOpen
    {
        set { _InboxIsFristOpen = value; }
        get { return _InboxIsFristOpen; }
    }
    public bool ReportIsFristOpen
    {
        set { _reportIsFristOpen = value; }
        get { return _reportIsFristOpen; }
    }
    public bool IsOpenByGroupList
    {
        set { _isOpenByGroupList = value; }
        get { return _isOpenByGroupList; }
    }
    /// <summary>
    /// 发件奖励 0--有未读 1--都已读
    /// </summary>
    int _rewardGroupState = -1;
    public int RewardGroupState
    {
        set { _rewardGroupState = value; }
        get { return _rewardGroupState; }

    }
    int _otherRewardGroupState = -1;
    public int OtherRewardGroupState
    {
        set { _otherRewardGroupState = value; }
        get { return _otherRewardGroupState; }

    }
    int _systemRewardGroupState = -1;
    public int SystemRewardGroupState
    {
        set { _systemRewardGroupState = value; }
        get { return _systemRewardGroupState; }

    }
    /// <summary>
    /// 是否开打过玩家邮件界面
    /// </summary>
    bool isOpenPlayerMail=false;
    public bool IsOpenPlayerMail
    {
        set { isOpenPlayerMail = value; }
        get { return isOpenPlayerMail; }
    }
    /// <summary>
    /// 是否开打过联盟邮件界面
    /// </summary>
    bool isOpenAllianceMail = false;
    public bool IsOpenAllianceMail
    {
        set { isOpenAllianceMail = value; }
        get { return isOpenAllianceMail; }
    }
    Dictionary<MailGroupKey, MailGroupInfo> _mailGroupList = new Dictionary<MailGroupKey, MailGroupInfo>();
    public Dictionary<MailGroupKey, MailGroupInfo> MailGroupList
    {
        get { return _mailGroupList; }
        set { _mailGroupList = value; }
    }
    Dictionary<MailGroupKey, MailSpeacialGroupInfo> _mailSpecialGroupList = new Dictionary<MailGroupKey, MailSpeacialGroupInfo>();
    public Dictionary<MailGroupKey, MailSpeacialGroupInfo> MailSpecialGroupList
    {
        get { return _mailSpecialGroupList; }
        set { _mailSpecialGroupList = value; }
    }
    List<string> _MailLinkMan = new List<string>();
    public List<string> MailLinkMan
    {
        get { return _MailLinkMan; }
        set { _MailLinkMan = value; }
    }
    /// <summary>
    /// Rebuilds the group tables from a full server list. An existing group keeps its key object
    /// and only gets its mail and display entry replaced. The newest entry shown is the last
    /// element of mail.mails, so a group sent with no mail throws here.
    /// </summary>
    public void S2CMailGroupListInit(S2CTypeMail ays)
    {
        foreach (S2CGroupMail mail in ays.groupMails)
        {

            // Lookups scan the keys and compare GroupId and ArgId instead of hashing a new
            // MailGroupKey. The dictionary is then indexed with the stored key instance, so a
            // freshly built key with the same ids is never used as an index.
            if (CheckGroupListContainKey(mail.group, mail.arg))
            {
                MailGroupKey tempKey = GetGroupKey(mail.group, mail.arg);
                _mailGroupList[tempKey].GroupMail = mail;
                _mailGroupList[tempKey].IsOpened = 0;
                _mailGroupList[tempKey].CurShowInfo = mail.mails[mail.mails.Count - 1];
            }
            else
            {
                MailGroupKey mailKey = new MailGroupKey();
                mailKey.GroupId = mail.group;
                mailKey.ArgId = mail.arg;
                MailGroupInfo mailGroupInfo = new MailGroupInfo();
                mailGroupInfo.GroupMail = mail;
                mailGroupInfo.IsOpened = 0;
                mailGroupInfo.CurShowInfo = mail.mails[mail.mails.Count - 1];
                _mailGroupList.Add(mailKey, mailGroupInfo);
            }
            // Groups 11 and 12 are also mirrored in the special table, which holds every mail of
            // the group and not only the display page.
            if (mail.group == 11 || mail.group == 12)
            {
                if (CheckSpecialGroupListContainKey(mail.group, mail.arg))
                {
                    MailGroupKey tempKey = GetSpecialGroupKey(mail.group, mail.arg);
                    // Appends without checking ids, so receiving the same list twice duplicates
                    // entries in the special table.
                    _mailSpecialGroupList[tempKey].SpeacialGroupMail.AddRange(mail.mails);
                }
                else
                {
                    MailGroupKey mailKey = new MailGroupKey();
                    mailKey.GroupId = mail.group;
                    mailKey.ArgId = mail.arg;
                    MailSpeacialGroupInfo mailSpecialGroupInfo = new MailSpeacialGroupInfo();
                    mailSpecialGroupInfo.IsOpened = 0;
                    // Stores the same list object as GroupMail.mails, so later adds or removes on
                    // one are seen through the other until GroupMail is replaced.
                    mailSpecialGroupInfo.SpeacialGroupMail = mail.mails;
                    _mailSpecialGroupList.Add(mailKey, mailSpecialGroupInfo);
                }
            }
        }
        // Notifies the UI once, after every group has been merged.
        Game.S2CMailGroupList();
    }

    /// <summary>
    /// Load-more only adds groups not seen yet. Groups already present keep their current mail and
    /// counts.
    /// </summary>
    public void MailGroupLoadMore(S2CTypeMail typeMail)
    {
        List<S2CGroupMail> displayMailList = typeMail.groupMails;
        foreach (S2CGroupMail mail in displayMailList)
        {
            if (!CheckGroupListContainKey(mail.group, mail.arg))
            {
                MailGroupKey mailKey = new MailGroupKey();
                mailKey.GroupId = mail.group;
                mailKey.ArgId = mail.arg;
                MailGroupInfo mailGroupInfo = new MailGroupInfo();
                mailGroupInfo.GroupMail = mail;
                mailGroupInfo.IsOpened = 0;
                // Same rule as the full init: the last element becomes the display entry, and an
                // empty mail list throws.
                mailGroupInfo.CurShowInfo = mail.mails[mail.mails.Count - 1];
                _mailGroupList.Add(mailKey, mailGroupInfo);
            }
        }
        Game.S2CMailGroupLoadMore(typeMail);
    }

    public void S2CMailListLoadMore(S2CGroupMail ays)
    {
        // MailAddToGroupDic merges the whole batch on each pass. Its id check makes the repeats
        // add nothing, so the result equals a single merge.
        foreach (S2CMaillInfo mail in ays.mails)
        {
            if (CheckGroupListContainKey(ays.group, ays.arg))
            {
                MailAddToGroupDic(ays);
            }
        }
        // Sorts once after merging so the appended page ends up in MailCompare order with the
        // older entries.
        if (CheckGroupListContainKey(ays.group, ays.arg))
        {
            MailGroupKey tempKey = GetGroupKey(ays.group, ays.arg);
            AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
            _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);
        }
        Game.S2CMailListLoadMore(ays);
    }

    /// <summary>
    /// Appends each incoming mail whose id is not already in the group. Order is left to the
    /// caller's sort.
    /// </summary>
    void MailAddToGroupDic(S2CGroupMail ays)
    {
        MailGroupKey tempKey = GetGroupKey(ays.group, ays.arg);
        for (int i = 0; i < ays.mails.Count; i++)
        {
            bool isExes = false;
            for (int j = 0; j < _mailGroupList[tempKey].GroupMail.mails.Count; j++)
            {
                if (ays.mails[i].id == _mailGroupList[tempKey].GroupMail.mails[j].id)
                {
                    isExes = true;
                    break;
                }
            }
            if (!isExes)
            {
                _mailGroupList[tempKey].GroupMail.mails.Add(ays.mails[i]);
            }
        }
    }
    bool CheckSpecialGroupListContainKey(int groupId, long argId)
    {
        foreach (KeyValuePair<MailGroupKey, MailSpeacialGroupInfo> pair in _mailSpecialGroupList)
        {
            if (pair.Key != null)
            {
                if (pair.Key.GroupId == groupId && pair.Key.ArgId == argId)
                {
                    return true;
                }
            }
        }
        return false;
    }
    MailGroupKey GetSpecialGroupKey(int groupId, long argId)
    {
        foreach (KeyValuePair<MailGroupKey, MailSpeacialGroupInfo> pair in _mailSpecialGroupList)
        {
            if (pair.Key != null)
            {
                if (pair.Key.GroupId == groupId && pair.Key.ArgId == argId)
                {
                    return pair.Key;
                }
            }
        }
        return null;
    }
    public bool CheckGroupListContainKey(int groupId, long argId)
    {
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> pair in _mailGroupList)
        {
            if (pair.Key != null)
            {
                if (pair.Key.GroupId == groupId && pair.Key.ArgId == argId)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public MailGroupKey GetGroupKey(int groupId, long argId)
    {
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> pair in _mailGroupList)
        {
            if (pair.Key != null)
            {
                if (pair.Key.GroupId == groupId && pair.Key.ArgId == argId)
                {
                    return pair.Key;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Handles one pushed mail: updates the unread totals, inserts it into its group and trims the
    /// group, then mirrors groups 11/12 and notifies the UI.
    /// </summary>
    public void MailGroupNew(S2CMaillInfo mailInfo)
    {
        // Group 0 is ignored entirely: no counters, no table entry, no UI event.
        if (mailInfo.group == 0) return;


        // Type 1 counts toward the inbox only when the sender is not the local role, so mail the
        // player sent to themselves does not raise the unread badge. Type 2 counts toward reports
        // only when its state is not 1.
        if (mailInfo.type == 1 && mailInfo.fromer_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            InboxCount++;
            Singleton<MessageTotalMgr>.Instance.PushMessage(Proto.MessageTotalType.Message_type_unread, false);
        }
        else if (mailInfo.type == 2 && mailInfo.state != 1)
        {
            ReportsCount++;
        }
        if (CheckGroupListContainKey(mailInfo.group, mailInfo.arg))
        {
            MailGroupKey tempKey = GetGroupKey(mailInfo.group, mailInfo.arg);
            _mailGroupList[tempKey].GroupMail.mails.Add(mailInfo);
            // The display entry is set to the new mail before sorting. It is not re-read from
            // index 0 afterwards.
            _mailGroupList[tempKey].CurShowInfo = mailInfo;
            _mailGroupList[tempKey].InGroupCount += 1;
            // A mail with a reward counts as unread even if its state is already non-zero. This
            // matches CheckHaveRewards treating unclaimed rewards as pending.
            if (mailInfo.state == 0 || mailInfo.have_reward == true)
            {
                _mailGroupList[tempKey].InGrouNoReadCount += 1;
            }
            //排序
            AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
            _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);

            /**************2015.7.31 排序之后需要保存正确******************/
            if (_mailGroupList[tempKey].GroupMail.mails.Count > 10)
            {
                List<S2CMaillInfo> list = _mailGroupList[tempKey].GroupMail.mails.GetRange(0, 10);
                S2CGroupMail sg = new S2CGroupMail();
                sg.mails.AddRange(list);
                sg.group = mailInfo.group;
                sg.arg = mailInfo.arg;
                _mailGroupList[tempKey].GroupMail = sg;
            }
        }
        else
        {
            // A group first created by a push starts with a count of 1. Its unread count is 1 only
            // if the mail is unread or carries a reward.
            MailGroupInfo mailGroupInfo = new MailGroupInfo();
            mailGroupInfo.GroupMail.group = mailInfo.group;
            mailGroupInfo.GroupMail.arg = mailInfo.arg;
            mailGroupInfo.InGroupCount = 1;
            if (mailInfo.state == 0 || mailInfo.have_reward == true)
            {
                mailGroupInfo.InGrouNoReadCount = 1;
            }
            else
            {
                mailGroupInfo.InGrouNoReadCount = 0;
            }
            mailGroupInfo.CurShowInfo = mailInfo;
            mailGroupInfo.IsOpened = 0;
            mailGroupInfo.GroupMail.mails.Add(mailInfo);
            MailGroupKey tempKey = new MailGroupKey();
            tempKey.GroupId = mailInfo.group;
            tempKey.ArgId = mailInfo.arg;
            _mailGroupList.Add(tempKey, mailGroupInfo);

        }
        // Unlike the full init, pushes into groups 11/12 skip ids already present in the special
        // table.
        if (mailInfo.group == 11 || mailInfo.group == 12)
        {
            if (CheckSpecialGroupListContainKey(mailInfo.group, mailInfo.arg))
            {
                MailGroupKey tempKey = GetSpecialGroupKey(mailInfo.group, mailInfo.arg);
                if (!CheckSpecialList(tempKey, mailInfo))
                {
                    _mailSpecialGroupList[tempKey].SpeacialGroupMail.Add(mailInfo);
                }
            }
            else
            {
                MailGroupKey mailKey = new MailGroupKey();
                mailKey.GroupId = mailInfo.group;
                mailKey.ArgId = mailInfo.arg;
                MailSpeacialGroupInfo mailSpecialGroupInfo = new MailSpeacialGroupInfo();
                mailSpecialGroupInfo.IsOpened = 0;
                mailSpecialGroupInfo.SpeacialGroupMail.Add(mailInfo);
                _mailSpecialGroupList.Add(mailKey, mailSpecialGroupInfo);
            }
        }
        // The order of these events is group list, then the single mail, then the badge totals,
        // which were updated above.
        Game.S2CMailGroupNew();
        Game.S2CMailNew(mailInfo);
        Game.S2CMailGroupInitCount();
    }
    /// <summary>
    /// True if a mail with the same id is already in the special table for that key. The key must
    /// exist there.
    /// </summary>
    bool CheckSpecialList(MailGroupKey tempKey, S2CMaillInfo mailInfo)
    {
        foreach (S2CMaillInfo ma in _mailSpecialGroupList[tempKey].SpeacialGroupMail)
        {
            if (ma.id == mailInfo.id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Handles mail the player just sent. It de-duplicates by id in both tables and re-sorts only
    /// when something was added.
    /// </summary>
    public void S2CNewMailList(S2CMaillInfo mailInfo)
    {
        if (mailInfo.group == 11 || mailInfo.group == 12)
        {
            if (CheckSpecialGroupListContainKey(mailInfo.group, mailInfo.arg))
            {
                MailGroupKey tempKey = GetSpecialGroupKey(mailInfo.group, mailInfo.arg);
                if (!CheckSpecialList(tempKey, mailInfo))
                {
                    _mailSpecialGroupList[tempKey].SpeacialGroupMail.Add(mailInfo);
                }
            }
            else
            {
                MailGroupKey mailKey = new MailGroupKey();
                mailKey.GroupId = mailInfo.group;
                mailKey.ArgId = mailInfo.arg;
                MailSpeacialGroupInfo mailSpecialGroupInfo = new MailSpeacialGroupInfo();
                mailSpecialGroupInfo.IsOpened = 0;
                mailSpecialGroupInfo.SpeacialGroupMail.Add(mailInfo);
                _mailSpecialGroupList.Add(mailKey, mailSpecialGroupInfo);
            }
        }
        if (CheckGroupListContainKey(mailInfo.group, mailInfo.arg))
        {
            MailGroupKey tempKey = GetGroupKey(mailInfo.group, mailInfo.arg);
            // The loop does not stop at the first match; any match with the same id marks the mail
            // as present.
            bool exes = false;
            for (int i = 0; i < _mailGroupList[tempKey].GroupMail.mails.Count; i++)
            {
                if (mailInfo.id == _mailGroupList[tempKey].GroupMail.mails[i].id)
                {
                    exes = true;
                }
            }
            if (exes == false)
            {
                _mailGroupList[tempKey].GroupMail.mails.Add(mailInfo);
                //排序
                AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
                _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);
                // After sorting, index 0 is the display entry, so it follows MailCompare order
                // rather than arrival order.
                if (_mailGroupList[tempKey].GroupMail.mails.Count > 0)
                {
                    if (_mailGroupList[tempKey].GroupMail.mails[0] != null)
                    {
                        _mailGroupList[tempKey].CurShowInfo = _mailGroupList[tempKey].GroupMail.mails[0];
                    }
                }
                // The table is re-sorted only when the list changed, which keeps the UI order in
                // step with the data.
                Game.SortTable(mailInfo.group, mailInfo.arg);
            }
        }
        else
        {
            MailGroupInfo mailGroupInfo = new MailGroupInfo();
            mailGroupInfo.InGroupCount = 1;
            // A new group 11 or 12 from a sent mail starts with no unread, because the mail is the
            // player's own.
            if (mailInfo.group != 11 && mailInfo.group != 12)
            {
                mailGroupInfo.InGrouNoReadCount = 1;
            }
            else
            {
                mailGroupInfo.InGrouNoReadCount = 0;
            }
            mailGroupInfo.CurShowInfo = mailInfo;
            mailGroupInfo.IsOpened = 0;
            mailGroupInfo.GroupMail.group = mailInfo.group;
            mailGroupInfo.GroupMail.arg = mailInfo.arg;
            mailGroupInfo.GroupMail.mails.Add(mailInfo);
            MailGroupKey tempKey = new MailGroupKey();
            tempKey.GroupId = mailInfo.group;
            tempKey.ArgId = mailInfo.arg;
            _mailGroupList.Add(tempKey, mailGroupInfo);
        }

        // Fires whether or not the mail was added.
        Game.S2CMailSend(mailInfo);
    }

    /// <summary>
    /// Sets total counts only for groups already present. Entries for unknown groups are ignored
    /// here, unlike in the unread init below.
    /// </summary>
    public void MailGroupCountInit(S2CMailNoReadNum ays)
    {
        foreach (S2CGroupMailNoReadNum num in ays.entry)
        {
            if (CheckGroupListContainKey(num.group, num.arg))
            {
                MailGroupKey tempKey = GetGroupKey(num.group, num.arg);
                _mailGroupList[tempKey].InGroupCount = num.num;
            }
        }
        Game.S2CMailInGroupCount();
    }

    /// <summary>
    /// Recomputes both badge totals from scratch, so any counts from pushes before this call are
    /// discarded.
    /// </summary>
    public void MailGroupNotCountInit(S2CMailNoReadNum ays)
    {
        InboxCount = 0;
        ReportsCount = 0;
        foreach (S2CGroupMailNoReadNum num in ays.entry)
        {
            if (CheckGroupListContainKey(num.group, num.arg))
            {
                MailGroupKey tempKey = GetGroupKey(num.group, num.arg);
                _mailGroupList[tempKey].InGrouNoReadCount = num.num;
            }
            else
            {
                // An unknown group gets a table entry holding one empty mail, so that CurShowInfo
                // and mails are non-null for the list UI before the real page is fetched.
                S2CMaillInfo mailInfo = new S2CMaillInfo();
                MailGroupInfo mailGroupInfo = new MailGroupInfo();
                mailGroupInfo.InGroupCount = 1;
                mailGroupInfo.InGrouNoReadCount = num.num;
                mailGroupInfo.CurShowInfo = mailInfo;
                mailGroupInfo.GroupMail.mails.Add(mailInfo);
                MailGroupKey tempKey = new MailGroupKey();
                tempKey.GroupId = num.group;
                tempKey.ArgId = num.arg;
                _mailGroupList.Add(tempKey, mailGroupInfo);
            }
            // Always true at this point, since the group was just found or added. It is kept so
            // the totals read the stored count.
            if (CheckGroupListContainKey(num.group, num.arg))
            {
                MailGroupKey tempKey = GetGroupKey(num.group, num.arg);
                // These group ids add to the inbox total; every other group adds to the reports
                // total.
                if (num.group == 1 ||
                    num.group == 2 ||
                    num.group == 9 ||
                    num.group == 8 ||
                    num.group == 11 ||
                    num.group == 12 ||
                    num.group == 15 ||
                    num.group == 16)
                {
                    InboxCount += _mailGroupList[tempKey].InGrouNoReadCount;
                }
                else
                {
                    ReportsCount += _mailGroupList[tempKey].InGrouNoReadCount;
                }
            }
        }
        Game.S2CMailGroupInitCount();
    }
    /// <summary>
    /// Only groups 2, 15 and 16 can hold rewards. It answers whether any cached mail in the group
    /// is unopened and still has a reward. Only the cached page is checked, not mail beyond it.
    /// </summary>
    public bool CheckHaveRewards(int groupId, long argId)
    {
        if (groupId != 2 && groupId != 15 && groupId != 16)
        {
            return false;
        }

        if (CheckGroupListContainKey(groupId, argId))
        {
            MailGroupKey tempKey = GetGroupKey(groupId, argId);
            for (int i = 0; i < _mailGroupList[tempKey].GroupMail.mails.Count; i++)
            {
                if (_mailGroupList[tempKey].GroupMail.mails[i].state == 0 && _mailGroupList[tempKey].GroupMail.mails[i].have_reward == true)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Replaces a group with the full list the server sent for it and marks it opened (IsOpened =
    /// 1). A group not yet in the main table is not created here, though groups 11/12 are still
    /// mirrored.
    /// </summary>
    public void S2CMailList(S2CGroupMail mailList)
    {
        if (mailList.group == 11 || mailList.group == 12)
        {
            if (CheckSpecialGroupListContainKey(mailList.group, mailList.arg))
            {
                MailGroupKey tempKey = GetSpecialGroupKey(mailList.group, mailList.arg);
                // Clear and AddRange copy into the existing special list instead of sharing
                // mailList.mails.
                _mailSpecialGroupList[tempKey].SpeacialGroupMail.Clear();
                _mailSpecialGroupList[tempKey].SpeacialGroupMail.AddRange(mailList.mails);
            }
            else
            {
                MailGroupKey mailKey = new MailGroupKey();
                mailKey.GroupId = mailList.group;
                mailKey.ArgId = mailList.arg;
                MailSpeacialGroupInfo mailSpecialGroupInfo = new MailSpeacialGroupInfo();
                mailSpecialGroupInfo.IsOpened = 0;
                mailSpecialGroupInfo.SpeacialGroupMail = mailList.mails;
                _mailSpecialGroupList.Add(mailKey, mailSpecialGroupInfo);
            }
        }
        if (CheckGroupListContainKey(mailList.group, mailList.arg))
        {
            MailGroupKey tempKey = GetGroupKey(mailList.group, mailList.arg);
            // Stores the received object itself, so the sort below also reorders mailList.mails.
            _mailGroupList[tempKey].GroupMail = mailList;
            _mailGroupList[tempKey].IsOpened = 1;
            AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
            _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);
            if (_mailGroupList[tempKey].GroupMail.mails != null && _mailGroupList[tempKey].GroupMail.mails.Count > 0)
            {
                if (_mailGroupList[tempKey].GroupMail.mails[0] != null)
                {
                    _mailGroupList[tempKey].CurShowInfo = _mailGroupList[tempKey].GroupMail.mails[0];
                    Game.UpdateGroupListInfo(_mailGroupList[tempKey].CurShowInfo);
                }
            }
        }


    }
    /// <summary>
    /// Returns 0 for an unknown group, the same as an empty one.
    /// </summary>
    public int GetGroupCountByType(int type, long argId)
    {

        if (CheckGroupListContainKey(type, argId))
        {
            MailGroupKey tempKey = GetGroupKey(type, argId);
            return _mailGroupList[tempKey].InGroupCount;
        }
        return 0;
    }
    public int GetGroupNotCountByType(int type, long argId)
    {
        if (CheckGroupListContainKey(type, argId))
        {
            MailGroupKey tempKey = GetGroupKey(type, argId);
            return _mailGroupList[tempKey].InGrouNoReadCount;
        }
        return 0;
    }

    /// <summary>
    /// 0 means not opened via S2CMailList, 1 means opened. Unknown groups report 0.
    /// </summary>
    public int GetGroupIsOpenedByType(int groupId, long argId)
    {
        if (CheckGroupListContainKey(groupId, argId))
        {
            MailGroupKey tempKey = GetGroupKey(groupId, argId);
            return _mailGroupList[tempKey].IsOpened;
        }
        return 0;
    }
    /// <summary>
    /// Marks the mail as read. Mail that still has a reward keeps its state, so it stays unread
    /// until the reward is claimed.
    /// </summary>
    public void S2CMailOpenStateUpdate(S2CMaillInfo ays)
    {
        if (CheckGroupListContainKey(ays.group, ays.arg))
        {
            MailGroupKey tempKey = GetGroupKey(ays.group, ays.arg);
            for (int i = 0; i < _mailGroupList[tempKey].GroupMail.mails.Count; i++)
            {
                if (_mailGroupList[tempKey].GroupMail.mails[i].id == ays.id)
                {
                    if (_mailGroupList[tempKey].GroupMail.mails[i].have_reward) continue;
                    _mailGroupList[tempKey].GroupMail.mails[i].state = 1;
                }
            }
            AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
            _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);
            if (_mailGroupList[tempKey].GroupMail.mails.Count > 0)
            {
                if (_mailGroupList[tempKey].GroupMail.mails[0] != null)
                {
                    _mailGroupList[tempKey].CurShowInfo = _mailGroupList[tempKey].GroupMail.mails[0];
                }
            }
        }
        // The UI events fire even when the group is not cached.
        Game.S2CMailOpen(ays);
        Game.S2CMailGroupInitCount();
        Game.OpenMailInGroupList(ays.group, ays.arg);
        Game.SortTable(ays.group, ays.arg);
    }

    /// <summary>
    /// Refreshes the reward group flag from the stored unread count: 0 means unread remain, 1 means
    /// all read. Only the arg 0 entry of groups 2, 15 and 16 is consulted, whatever argId is
    /// passed.
    /// </summary>
    public void GetRewardUpdateState(int groupId, long argId, long mailId)
    {
        if (groupId == 2)
        {
            if (GetGroupNotCountByType(2, 0) > 0)
            {
                _rewardGroupState = 0;
            }
            else
            {
                _rewardGroupState = 1;
            }
        }
        else if (groupId == 15)
        {
            if (GetGroupNotCountByType(15, 0) > 0)
            {
                _otherRewardGroupState = 0;
            }
            else
            {
                _otherRewardGroupState = 1;
            }
        }
        else if (groupId == 16)
        {
            if (GetGroupNotCountByType(16, 0) > 0)
            {
                _systemRewardGroupState = 0;
            }
            else
            {
                _systemRewardGroupState = 1;
            }
        }
        // The cached mail is updated only when the reward was not claimed from the group list.
        // Otherwise only the flags above change.
        if (_isOpenByGroupList == false)
        {
            if (CheckGroupListContainKey(groupId, argId))
            {
                MailGroupKey tempKey = GetGroupKey(groupId, argId);
                for (int i = 0; i < _mailGroupList[tempKey].GroupMail.mails.Count; i++)
                {
                    if (_mailGroupList[tempKey].GroupMail.mails[i].id == mailId)
                    {
                        // Claiming sets the state to read and clears have_reward, so
                        // CheckHaveRewards no longer reports it.
                        _mailGroupList[tempKey].GroupMail.mails[i].state = 1;
                        _mailGroupList[tempKey].GroupMail.mails[i].have_reward = false;
                    }
                }
                AllianceSummaryStatsSort st = new AllianceSummaryStatsSort();
                _mailGroupList[tempKey].GroupMail.mails.Sort(st.MailCompare);
                if (_mailGroupList[tempKey].GroupMail.mails.Count > 0)
                {
                    if (_mailGroupList[tempKey].GroupMail.mails[0] != null)
                    {
                        _mailGroupList[tempKey].CurShowInfo = _mailGroupList[tempKey].GroupMail.mails[0];
                    }
                }
                Game.SortTable(groupId, argId);
            }


        }
        Game.S2CGetRewardSuccess();
    }
    /// <summary>
    /// Removes only the main table entry. The special table for groups 11/12 is left as it is.
    /// </summary>
    public void DeleteMailGroup(int groupId, long argId)
    {
        if (CheckGroupListContainKey(groupId, argId))
        {
            MailGroupKey tempKey = GetGroupKey(groupId, argId);
            _mailGroupList.Remove(tempKey);
        }
    }

    /// <summary>
    /// Removes each deleted id from the group that holds it. It then asks the server for a group
    /// when its cached page can no longer show all of its unread mail.
    /// </summary>
    public void MailDeleteUpdate(PBLongs ays)
    {
        int massageCount = 0;
        int groupId = 0;
        long argId = 0;
        foreach (long id in ays.ids)
        {
            // The mail is looked up across all groups first, because the ids arrive without their
            // group.
            S2CMaillInfo serachMail = GetDeleteMailById(id);
            if (serachMail != null)
            {
                if (CheckGroupListContainKey(serachMail.group, serachMail.arg))
                {
                    MailGroupKey tempKey = GetGroupKey(serachMail.group, serachMail.arg);

                    for (int i = 0; i < _mailGroupList[tempKey].GroupMail.mails.Count; i++)
                    {
                        if (_mailGroupList[tempKey].GroupMail.mails[i] != null)
                        {
                            if (_mailGroupList[tempKey].GroupMail.mails[i].id == id)
                            {
                                _mailGroupList[tempKey].GroupMail.mails.Remove(_mailGroupList[tempKey].GroupMail.mails[i]);
                                if (_mailGroupList[tempKey].GroupMail.mails.Count > 0)
                                {
                                    if (_mailGroupList[tempKey].GroupMail.mails[0] != null)
                                    {
                                        _mailGroupList[tempKey].CurShowInfo = _mailGroupList[tempKey].GroupMail.mails[0];
                                    }
                                }

                                // An emptied group with unread mail left is re-fetched from the
                                // server under a 10-second loading screen; otherwise it is
                                // dropped. Either way, the scan of that group ends.
                                if (_mailGroupList[tempKey].GroupMail.mails.Count <= 0)
                                {
                                    if (_mailGroupList[tempKey].InGrouNoReadCount > 0)
                                    {
                                        LittleLoading.Open(10f);
                                        GameSendMsg.MailGroupOpen(_mailGroupList[tempKey].GroupMail.group, _mailGroupList[tempKey].GroupMail.arg);
                                    }
                                    else
                                    {
                                        _mailGroupList.Remove(tempKey);
                                    }
                                    break;
                                }
                                else
                                {
                                    // A refetch is queued when the remaining cached count is no
                                    // larger than the unread count. For example, 3 cached with 3
                                    // unread qualifies, while 4 cached with 3 unread does not.
                                    if ((_mailGroupList[tempKey].InGrouNoReadCount > 0) && (_mailGroupList[tempKey].GroupMail.mails.Count <= _mailGroupList[tempKey].InGrouNoReadCount))
                                    {
                                        massageCount += 1;
                                        groupId = _mailGroupList[tempKey].GroupMail.group;
                                        argId = _mailGroupList[tempKey].GroupMail.arg;
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        // Only the last group that qualified is re-fetched, and group 0 never is.
        if (massageCount > 0 && groupId != 0)
        {
            LittleLoading.Open(10f);
            GameSendMsg.MailGroupOpen(groupId, argId);
        }
        Game.S2CMailDeleteOnce(ays);
    }
    /// <summary>
    /// Returns the first cached mail with this id in any group, or null. Null entries in a list are
    /// not checked here.
    /// </summary>
    S2CMaillInfo GetDeleteMailById(long mId)
    {
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> pair in _mailGroupList)
        {
            for (int i = 0; i < pair.Value.GroupMail.mails.Count; i++)
            {
                if (pair.Value.GroupMail.mails[i].id == mId)
                {
                    return pair.Value.GroupMail.mails[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Entries are (group, arg) pairs. The key is narrowed to int, and a null entry stops
    /// processing of every later entry.
    /// </summary>
    public void S2CMailGroupDeleteUpdate(C2SMailGroupsDelete delGroups)
    {
        for (int i = 0; i < delGroups.entry.Count; i++)
        {
            if (delGroups.entry[i] == null) return;
            MailGroupKey tempKey = GetGroupKey((int)(delGroups.entry[i].key), (long)(delGroups.entry[i].value));
            if (CheckGroupListContainKey((int)(delGroups.entry[i].key), (long)(delGroups.entry[i].value)))
            {
                _mailGroupList.Remove(tempKey);
            }
        }
    }
    /// <summary>
    /// Chooses the detail prefab by branch_type and opens nothing for types not listed. Branches
    /// are tested in order, so 47, 48 and 53 to 55 always open the spy-failure panel, never the
    /// inbox-system panel below.
    /// </summary>
    public void ClickOpenMail(S2CMaillInfo mailinfo)
    {
        if (mailinfo.branch_type == 11 ||
            mailinfo.branch_type == 12 ||
            mailinfo.branch_type == 66 ||
            mailinfo.branch_type == 67 ||
            mailinfo.branch_type == 68 ||
            mailinfo.branch_type == 69 ||
            mailinfo.branch_type == 71 ||
            mailinfo.branch_type == 72)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoWar");
            if (go == null) return;
            MailInfoWar mailInfo = go.GetComponent<MailInfoWar>();
            // false opens the war report as the player's own; OpenShareMail passes true.
            mailInfo.InitMailInfoWar(mailinfo, false);
        }
        else if
        (
        mailinfo.branch_type == 22 ||
        mailinfo.branch_type == 23 ||
        mailinfo.branch_type == 24 ||
        mailinfo.branch_type == 25 ||
        mailinfo.branch_type == 13 ||
        mailinfo.branch_type == 14 ||
        mailinfo.branch_type == 60
        )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoResource");
            if (go == null) return;
            MailInfoResource mailInfo = go.GetComponent<MailInfoResource>();
            mailInfo.InitMailInfoResource(mailinfo);
        }
        else if (
        mailinfo.branch_type == 9 ||
        mailinfo.branch_type == 8 ||
        mailinfo.branch_type == 10)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoTransport");
            if (go == null) return;
            MailInfoTransport mailInfo = go.GetComponent<MailInfoTransport>();
            mailInfo.InitMailInfoResource(mailinfo);
        }
        else if (
        mailinfo.branch_type == 5)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoResourceCollection");
            if (go == null) return;
            MailInfoResourceCollection mailInfo = go.GetComponent<MailInfoResourceCollection>();
            mailInfo.Init(mailinfo);
        }
        else if (mailinfo.branch_type == 6 ||
          mailinfo.branch_type == 7)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoOccupyEmpty");
            if (go == null) return;
            MailInfoOccupyEmpty mailInfo = go.GetComponent<MailInfoOccupyEmpty>();
            mailInfo.Init(mailinfo);
        }
        else if
       (
        mailinfo.branch_type == 15 ||
        mailinfo.branch_type == 16 ||
        mailinfo.branch_type == 17 ||
        mailinfo.branch_type == 18 ||
        mailinfo.branch_type == 19 ||
        mailinfo.branch_type == 47 ||
        mailinfo.branch_type == 48 ||
        mailinfo.branch_type == 53 ||
        mailinfo.branch_type == 54 ||
        mailinfo.branch_type == 55
       )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoSpyOnFailure");
            if (go == null) return;
            MailInfoSpyOnFailure mailInfo = go.GetComponent<MailInfoSpyOnFailure>();
            mailInfo.Init(mailinfo);

        }
        else if (
        mailinfo.branch_type == 20)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoSpyOnSuccess");
            if (go == null) return;
            MailInfoSpyOnSuccess mailInfo = go.GetComponent<MailInfoSpyOnSuccess>();
            mailInfo.Init(mailinfo,false);
        }
        else if (
        mailinfo.branch_type == 3 ||
        mailinfo.branch_type == 46 ||
        mailinfo.branch_type == 47 ||
        mailinfo.branch_type == 48 ||
        mailinfo.branch_type == 49 ||
        mailinfo.branch_type == 50 ||
        mailinfo.branch_type == 51 ||
        mailinfo.branch_type == 52 ||
        mailinfo.branch_type == 53 ||
        mailinfo.branch_type == 54 ||
        mailinfo.branch_type == 55 ||
        mailinfo.branch_type == 56 ||
        mailinfo.branch_type == 65
        )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxSystem");
            if (go == null) return;
            if (go == null) return;
            MailPlayerInbox mailPlayerInbox = go.GetComponent<MailPlayerInbox>();
            mailPlayerInbox.InitMailPlayerInbox(mailinfo);
        }
        else if (
            mailinfo.branch_type == 61
            )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxInvite");
            MailPlayerInbox mailPlayerInbox = go.GetComponent<MailPlayerInbox>();
            mailPlayerInbox.InitMailPlayerInbox(mailinfo);
        }
        else if (
            mailinfo.branch_type == 26 ||
            mailinfo.branch_type == 27 ||
            mailinfo.branch_type == 28 ||
            mailinfo.branch_type == 29 ||
            mailinfo.branch_type == 30 ||
            mailinfo.branch_type == 31 ||
            mailinfo.branch_type == 32 ||
            mailinfo.branch_type == 33 ||
            mailinfo.branch_type == 58 ||
            mailinfo.branch_type == 79 ||
            mailinfo.branch_type == 80 ||
            mailinfo.branch_type == 81
            )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInbox");
            if (go == null) return;
            MailPlayerInbox mailPlayerInbox = go.GetComponent<MailPlayerInbox>();
            mailPlayerInbox.InitMailPlayerInbox(mailinfo);
        }
        else if (
            mailinfo.branch_type == 4 ||
            mailinfo.branch_type == 34 ||
            mailinfo.branch_type == 73 ||
            mailinfo.branch_type == 74 ||
            mailinfo.branch_type == 35 ||
            mailinfo.branch_type == 36 ||
            mailinfo.branch_type == 75 ||
            mailinfo.branch_type == 76 ||
            mailinfo.branch_type == 37 ||
            mailinfo.branch_type == 38 ||
            mailinfo.branch_type == 77 ||
            mailinfo.branch_type == 78 ||
            mailinfo.branch_type == 39 ||
            mailinfo.branch_type == 40 ||
            mailinfo.branch_type == 41 ||
            mailinfo.branch_type == 42 ||
            mailinfo.branch_type == 43 ||
            mailinfo.branch_type == 44 ||
            mailinfo.branch_type == 45 ||
            mailinfo.branch_type == 86 ||
            mailinfo.branch_type == 87 ||
            mailinfo.branch_type == 63 ||
            mailinfo.branch_type == 64 ||
            mailinfo.branch_type == 1001 ||
            mailinfo.branch_type == 1002 ||
            mailinfo.branch_type == 1003 ||
            mailinfo.branch_type == 1004 ||
            mailinfo.branch_type == 1005 ||
            mailinfo.branch_type == 1006 ||
            mailinfo.branch_type == 1007 ||
            mailinfo.branch_type == 1008 ||
            mailinfo.branch_type == 1009 ||
            mailinfo.branch_type == 1010 ||
            mailinfo.branch_type == 1011 ||
            mailinfo.branch_type == 57 ||
            mailinfo.branch_type == 1012 ||
            mailinfo.branch_type == 9998 ||
            mailinfo.branch_type == 9999 ||
            mailinfo.branch_type == 82 ||
            mailinfo.branch_type == 88 ||
            mailinfo.branch_type == 1013
            )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxGet");
            if (go == null) return;
            MailPlayerInbox mailPlayerInbox = go.GetComponent<MailPlayerInbox>();
            mailPlayerInbox.InitMailPlayerInbox(mailinfo);
        }
        else if
        (
               mailinfo.branch_type == 83 ||
                 mailinfo.branch_type == 84 ||
                 mailinfo.branch_type == 85
        )
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailPlayerInboxMinMiracle");
            if (go == null) return;
            MailPlayerInboxMinMiracle mailPlayerInboxMinMiracle = go.GetComponent<MailPlayerInboxMinMiracle>();
            mailPlayerInboxMinMiracle.InitMailPlayerInbox(mailinfo);
        }
    }
    /// <summary>
    /// Shared mail supports only war and successful-spy reports; other types open nothing.
    /// </summary>
    public void OpenShareMail(S2CMaillInfo mailinfo)
    {
        if (mailinfo.branch_type == 11 ||
            mailinfo.branch_type == 12 ||
            mailinfo.branch_type == 66 ||
            mailinfo.branch_type == 67 ||
            mailinfo.branch_type == 68 ||
            mailinfo.branch_type == 69 ||
            mailinfo.branch_type == 71 ||
            mailinfo.branch_type == 72)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoWar");
            if (go == null) return;
            MailInfoWar mailInfo = go.GetComponent<MailInfoWar>();
            mailInfo.InitMailInfoWar(mailinfo,true);
        }
        else if (
        mailinfo.branch_type == 20)
        {
            GameObject go = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Mail/MailInfoSpyOnSuccess");
            MailInfoSpyOnSuccess mailInfo = go.GetComponent<MailInfoSpyOnSuccess>();
            mailInfo.Init(mailinfo,true);
        }
    }

    /// <summary>
    /// Deletes one mail on the server under a 10-second loading screen. The local tables change
    /// only when the server replies through MailDeleteUpdate.
    /// </summary>
    public void MailOnceDelete(long MailId)
    {
        List<long> deleteIds = new List<long>();
        deleteIds.Add(MailId);
        LittleLoading.Open(10f);
        // MailTip is sent with the request as is; this class never changes it from 1.
        GameSendMsg.MailDeleteOnce(Game.MailMgr.MailTip, deleteIds);
    }

}
