/*
 * Shows one system mail that carries map points and an optional reward list, and handles claiming
 * and deleting it. InitMailPlayerInbox copies the mail's id, group, arg and state into fields and
 * fills the labels. For type 83 it adds point rows under LabelTableParent, and for types 84 and 85
 * it adds reward items under GetTableParent, with delayed Invoke calls laying out both tables.
 * OnClickGetBtn raises waitingReward and sends the claim; the shared Game reward event then clears
 * the flag and greys the button, and a reply that arrives with no claim pending is ignored. The
 * panel closes when a delete reply lists MailId.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class MailPlayerInboxMinMiracle : MonoBehaviour
{
    public long MailId;
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubtTitleLab;
    public UILabel MailTimeLabel;
    public UILabel MailTimeLabel2;
    public UILabel MailDecLabel;
    public GameObject ObjTableParent;
    public GameObject LabelTableParent;
    public GameObject GetTableParent;
    public GameObject PrizeObj;
    public UITexture FromHeadIcon;
    public UIButton GetRewardBtn;
    public UILabel GetRewardBtnLab;

    /// <summary>
    /// Replaced by the argument in InitMailPlayerInbox, which also copies the id, group, arg and
    /// state fields below from it.
    /// </summary>
    private S2CMaillInfo MailInfo = new S2CMaillInfo();
    private int curGroupId;
    private long curArgId;
    /// <summary>
    /// A value of 0 makes OnClickDeleteBtn refuse deletion; it is set to 1 after a claim, the same
    /// value InitMailPlayerInbox treats as already claimed.
    /// </summary>
    private int mailState;
    private int MailMark;
    private int MailChildType;
    /// <summary>
    /// Set only in OnClickGetBtn, so S2CMailGetReward acts once per click even though every
    /// subscribed instance receives the Game event.
    /// </summary>
    private bool waitingReward;

    private GameObject labelListPrefab;
    /// <summary>
    /// View coordinates taken from the first idPoint of a type 84 mail; OnClickPoint converts them
    /// with World.TransformViewUnitToUnit before navigating.
    /// </summary>
    private int MinMiracleUnitX;
    private int MinMiracleUnitY;
    void Awake()
    {
        // Bound in Awake and unbound in OnDestroy, so the handlers stay live while the object is
        // inactive; removal works because delegates compare equal by target and method.
        Game.Instance.MailDeleteOnce += new Game.OnMailDeleteOnce(S2CMailDeleteOnceSuccess);
        Game.Instance.MailGetRewardEvent += new Game.OnS2CGetRewardRet(S2CMailGetReward);
        labelListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxMMLabList");
    }

    void OnDestroy()
    {
        Game.Instance.MailDeleteOnce -= new Game.OnMailDeleteOnce(S2CMailDeleteOnceSuccess);
        Game.Instance.MailGetRewardEvent -= new Game.OnS2CGetRewardRet(S2CMailGetReward);
    }

    /// <summary>
    /// Runs on every reward reply but returns at once unless a claim from this view is pending;
    /// otherwise it records the claim in MailMgr and shows the claimed look.
    /// </summary>
    private void S2CMailGetReward()
    {
        if (!waitingReward)
        {
            return;
        }
        waitingReward = false;
        LittleLoading.Close();
        // Reports the claim to MailMgr, keyed by the group, arg and id captured in
        // InitMailPlayerInbox.
        Game.MailMgr.GetRewardUpdateState(curGroupId, curArgId, MailId);
        mailState = 1;
        if (GetRewardBtn != null)
        {
            GetRewardBtn.isEnabled = false;
        }
        if (GetRewardBtnLab != null)
        {
            // Grey (142,142,142), the same look InitMailPlayerInbox gives a mail whose state is
            // already 1.
            GetRewardBtnLab.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
            GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
        }
    }

    /// <summary>
    /// Must run before the click handlers, which rely on the fields it fills.
    /// </summary>
    public void InitMailPlayerInbox(S2CMaillInfo info)
    {
        LittleLoading.Close();
        MailInfo = info;
        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailInfo.branch_type);
        MailInfo = info;
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        mailState = MailInfo.state;
        curGroupId = MailInfo.group;
        curArgId = MailInfo.arg;
        string iconName = ExlField_Mail.GetMailIcon(MailInfo.branch_type);
        FromHeadIcon.mainTexture = UnityEngine.Resources.Load(iconName) as Texture;
        if (MailTitleLabel != null)
        {
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
        }
        // info.time counts seconds and FormatTime is given milliseconds here, e.g. 1,700,000,000
        // becomes 1,700,000,000,000.
        long msec = info.time * 1000;
        MailTimeLabel.text = Game.FormatTime(msec, "HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(msec, "yy/MM/dd");
        if (MailChildType == 84) //奇迹击杀建筑
        {
            // Expects at least one idPoint: arg1 is the building id, and arg2 and arg3 are the X
            // and Y shown and later used by OnClickPoint.
            string name = ExlField_WorldBuilding.GetBuildingNameById(info.accessory.miniWonder.idPoint[0].arg1);
            MinMiracleUnitX = info.accessory.miniWonder.idPoint[0].arg2;
            MinMiracleUnitY = info.accessory.miniWonder.idPoint[0].arg3;
            // The coordinates are NGUI underline markup and are formatted into the mail text, e.g.
            // name + " [u]X:120 Y:45[/u]".
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), name + " [u]X:" + MinMiracleUnitX + " Y:" + MinMiracleUnitY + "[/u]");
        }
        else if (MailChildType == 83) //守城成功
        {
            // No values are inserted; only the template's escaped braces are rewritten.
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType));
            initMinMiraclePointList(info.accessory.miniWonder.idPoint);
        }
        else
        {
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType));
        }

        MailMark = MailInfo.mark;
        if (PrizeObj != null)
        {
            // Both reward widgets are hidden first; MailRewardList shows them again only for types
            // 84 and 85.
            PrizeObj.SetActive(false);
        }
        if (GetTableParent != null)
        {
            GetTableParent.SetActive(false);
        }
        MailRewardList();
        if (GetRewardBtn != null)
        {
            GetRewardBtn.gameObject.SetActive(true);
        }
        if (info.state == 1)
        {
            //已领取
            if (GetRewardBtn != null)
            {
                GetRewardBtn.isEnabled = false;
            }
            if (GetRewardBtnLab != null)
            {
                GetRewardBtnLab.color = new Color(142.0f / 255, 142.0f / 255, 142.0f / 255);
                GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
            }
        }
        else
        {
            if (GetRewardBtn != null)
            {
                GetRewardBtn.isEnabled = true;
            }
            if (GetRewardBtnLab != null)
            {
                GetRewardBtnLab.text = ExlDataMgr.GetText(211);
            }
        }
        // Delayed 0.15 s, after RefreshTable's 0.1 s, so the outer table lays out after the reward
        // table has repositioned.
        Invoke("ResetPos", 0.15f);
    }
    /// <summary>
    /// Adds one row per point, named label1, label2 and so on in list order, then repositions the
    /// table at once.
    /// </summary>
    private void initMinMiraclePointList(List<PBArg3> minMirackes)
    {
        for (int i = 0; i < minMirackes.Count; i++)
        {
            GameObject labelMsg = NGUITools.AddChild(LabelTableParent, labelListPrefab);
            MailPlayerInboxMMLabList labelMsg1 = labelMsg.GetComponent<MailPlayerInboxMMLabList>();
            labelMsg.name = "label" + (i + 1);
            labelMsg1.InitLabel(minMirackes[i]);
        }

        if (LabelTableParent != null)
        {
            LabelTableParent.GetComponent<UITable>().Reposition();

        }

    }
    /// <summary>
    /// Acts only for type 84: it closes all panels, changes scene with levels [1, 0], then moves to
    /// the converted position.
    /// </summary>
    public void OnClickPoint()
    {
        if (MailChildType == 84)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            List<int> levels = new List<int>();
            levels.Add(1);
            levels.Add(0);
            WorldUIMain.Instance.OnSceneChange(levels, true);
            WorldUnit vu = World.TransformViewUnitToUnit(MinMiracleUnitX, MinMiracleUnitY);
            WorldUIMain.Instance.GotoPositionByUnit(vu.x, vu.y);
        }
    }


    /// <summary>
    /// Expects the table's parent to hold a UIScrollView; the scroll view is reset, kept within
    /// bounds and re-clipped after the table moves.
    /// </summary>
    void ResetPos()
    {
        if (ObjTableParent == null)
        {
            return;
        }
        ObjTableParent.GetComponent<UITable>().Reposition();
        ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
    }

    /// <summary>
    /// For types 84 and 85 it shows the prize widgets before checking for rewards, so they stay
    /// visible and empty when miniWonder or its rewards are null.
    /// </summary>
    void MailRewardList()
    {
        int totalRewardType = 0;
        if (MailChildType == 84 || MailChildType == 85)
        {
            if (PrizeObj != null)
            {
                PrizeObj.SetActive(true);
            }
            if (GetTableParent != null)
            {
                GetTableParent.SetActive(true);
            }
            GameObject GetListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxGetList");
            if (GetTableParent == null)
            {
                return;
            }
            if (MailInfo.accessory.miniWonder == null)
            {
                return;
            }
            if (MailInfo.accessory.miniWonder.rewards == null)
            {
                return;
            }
            foreach (PBReward reward in MailInfo.accessory.miniWonder.rewards)
            {
                GameObject getObj = NGUITools.AddChild(GetTableParent, GetListPrefab);
                MailRewardItem mailItem = getObj.GetComponent<MailRewardItem>();
                string res = ExlField_Item.GetItemRes((int)reward.arg1);
                mailItem.SetIcon(res);
                int diTu = ExlField_Item.GetDiTu((int)reward.arg1);
                mailItem.SetBgIcon(diTu);
                int itemType = ExlField_Item.GetItemType((int)reward.arg1);
                // For these item types, arg2 goes to GetItemName and the count is fixed at 1; for
                // any other type arg2 is the quantity, e.g. arg2 = 5 shows "x5".
                if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
                {
                    mailItem.SetName(ExlField_Item.GetItemName((int)reward.arg1, reward.arg2), ExlField_Item.GetItemQua((int)reward.arg1));
                    mailItem.SetCount(1);
                }
                else
                {
                    mailItem.SetName(ExlField_Item.GetItemName((int)reward.arg1), ExlField_Item.GetItemQua((int)reward.arg1));
                    mailItem.SetCount((int)reward.arg2);
                }
                // Items are named item0, item1 and so on in reward order.
                getObj.name = "item" + totalRewardType;
                totalRewardType++;
            }
            Invoke("RefreshTable", 0.1f);
        }
    }
    void RefreshTable()
    {
        if (GetTableParent != null)
        {
            GetTableParent.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// A mail whose state is still 0 gets a message instead of the confirmation dialog.
    /// </summary>
    public void OnClickDeleteBtn()
    {
        if (mailState == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11215, false);
        }
        else
        {
            MessageCase messageCase = new MessageCase();
            messageCase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickDelete2));
        }
    }
    /// <summary>
    /// Tells the group UI first, then sends the delete; the panel closes only when
    /// S2CMailDeleteOnceSuccess sees MailId in the reply.
    /// </summary>
    void ClickDelete2(object obj)
    {
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        Game.MailMgr.MailOnceDelete(MailId);
    }

    void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        // The delete event is shared, so replies for other mails are skipped.
        if (!ays.ids.Contains(MailId)) return;
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }
    /// <summary>
    /// The loading view is opened with 20 here and closed in S2CMailGetReward.
    /// </summary>
    public void OnClickGetBtn()
    {
        LittleLoading.Open(20);
        waitingReward = true;
        GameSendMsg.MailDeliverReward(MailId);
        // Rewards go to GetResAndGoosMgr at click time rather than on the server reply, with
        // IsOpenByLevelUp cleared first.
        if (MailInfo.accessory.miniWonder != null && MailInfo.accessory.miniWonder.rewards != null && MailInfo.accessory.miniWonder.rewards.Count > 0)
        {
            Game.Instance.IsOpenByLevelUp = false;
            GetResAndGoosMgr.Instance.ItemUpDate(MailInfo.accessory.miniWonder.rewards);
        }
    }
}
