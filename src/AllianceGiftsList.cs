/*
 * Renders one alliance gift row and manages its lifetime. InitAllianceGiftsList looks up the
 * gift's table row and fills the name, reward and source labels. AllianceGiftState then picks one
 * of three layouts: claimable, expired or claimed. While a gift is claimable, Update counts the
 * remaining seconds down each frame and switches the row to the expired layout when they reach
 * zero. A click on the state button sends a claim request whose payload depends on GiftState.
 * GetGiftName sets GiftId and GiftIcon as side effects, and later steps read them.
 */
using UnityEngine;
using Proto30;
using System;
using Random = UnityEngine.Random;

public class AllianceGiftsList : MonoBehaviour
{
    public UITexture ItemIcon;
    public UILabel ItemShowName;
    public UITexture ItemIconExpiredSpr;
    public UILabel GiftName;
    public UILabel ItemNameExp;
    public UILabel GiftFromLabel;
    public UIButton StateBtn;
    public UIButton CleanStateBtn;
    public UILabel CleanStateBtnLab;
    public UILabel TimeLabel;
    public GameObject itemPos;

    /// <summary>
    /// Holds the gift passed to InitAllianceGiftsList; ClickStateBtn and AllianceGiftState read its
    /// index, expiry and item fields.
    /// </summary>
    net_pb.PBAllianceGift GiftInfo = new net_pb.PBAllianceGift();
    int GiftState;//-1为失效，0为有效，1为领取完成
    /// <summary>
    /// True while the claimable countdown runs; Update does nothing while it is false.
    /// </summary>
    bool bol = false;
    /// <summary>
    /// Seconds left until expire_time, counted down by Update.
    /// </summary>
    float overPlus;
    /// <summary>
    /// GiftId and GiftIcon are filled by GetGiftName and keep their earlier values when no row
    /// matches.
    /// </summary>
    int GiftId;
    string GiftIcon;
    // Use this for initialization
    void Start()
    {

    }

    public void InitAllianceGiftsList(net_pb.PBAllianceGift gift)
    {
        GiftInfo = gift;
        // GetGiftName must run first. It sets GiftId, which the experience text below and the
        // claim request use, and GiftIcon, which AllianceGiftState uses.
        GiftName.text = GetGiftName(gift.type, gift.level);
        // Builds a suffix with NGUI colour tags: a text-table label, then "+" and this gift's
        // experience formatted by GameCoinUtil.ToQianFenHaoString.
        string GiftExp = "    [cee9ff]" + ExlDataMgr.GetText(4811) + "[-]" + "[9bff7c]+" + GameCoinUtil.ToQianFenHaoString(ExlField_AllianceGift.GetGiftExp(GiftId)) + "[-]";

        string ItemName = ExlField_Item.GetItemName(gift.got_item_id, 0);
        if (ItemName.StartsWith("0"))
        {
            // Split breaks at every '0', so strArray[1] is the text between the first and second
            // '0'. For "0abc" it is "abc", the amount goes in front, and a fixed *1 follows.
            string[] strArray = ItemName.Split(new char[]{'0'});
            ItemNameExp.text = GameCoinUtil.ToQianFenHaoString(gift.num) + strArray[1] + "[-]"+"[9bff7c]*1[-]" + GiftExp;
        }
        else
        {
            ItemNameExp.text = ExlField_Item.GetItemName(gift.got_item_id, 0) + "[-]" + "[9bff7c]*" + GameCoinUtil.ToQianFenHaoString(gift.num) + "[-]" + GiftExp;
        }
        
        // With one argument it is a gift id. With two, the first goes into the format as is and
        // the second is the gift id. int.Parse throws on a non-numeric argument. Other counts, or
        // an empty id, leave GiftFromLabel unchanged.
        if (gift.source_args.Count == 1)
        {
            string gsr = !string.IsNullOrEmpty(gift.source_args[0]) ? gift.source_args[0] : string.Empty;
            if (gsr != string.Empty)
            {
                gsr = ExlField_AllianceGift.GetGiftName(int.Parse(gsr));
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source),gsr);
            }
        }
        else if (gift.source_args.Count == 2)
        {
            string gsr = !string.IsNullOrEmpty(gift.source_args[1]) ? gift.source_args[1] : string.Empty;
            if (gsr != string.Empty)
            {
                gsr = ExlField_AllianceGift.GetGiftName(int.Parse(gsr));
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source), gift.source_args[0], gsr);
            }
        }
        // Runs last because the layout it picks needs GiftInfo and GiftIcon already set.
        AllianceGiftState(gift.state);
    }

    void Update()
    {
        if (bol)
        {
            // RealTime.deltaTime is NGUI's unscaled frame time, so Time.timeScale does not affect
            // the countdown.
            overPlus -= RealTime.deltaTime;
            if (overPlus <= 0)
            {
                // On expiry this matches the expired branch of AllianceGiftState, except that the
                // icon and ItemShowName are left unchanged. It also tells the gift list that a
                // clear button is needed.
                bol = false;
                overPlus = 0;
                GiftState = -1;
                ItemIconExpiredSpr.gameObject.SetActive(true);
                ItemNameExp.gameObject.SetActive(true);
                StateBtn.gameObject.SetActive(false);
                CleanStateBtn.gameObject.SetActive(true);
                CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                CleanStateBtnLab.color = Color.red;
                if (AllianceGifts.Instance != null)
                {
                    AllianceGifts.Instance.SetClearBtnState(true);
                }
            }
            // Runs every counting frame, including the one that reaches zero. The cast truncates,
            // so 59.7 seconds shows as 59.
            TimeLabel.text = DateTimeExtend.ToDayHourMinuteSecondString((int)overPlus);
        }
    }

    void ClickStateBtn()
    {
        LittleLoading.Open(10);
        // A claimable gift prepares GetRes and then sends "1" with GiftId. Expired or claimed
        // gifts send "2" with no gift id.
        if (GiftState == 0)
        {
            GetRes();
            GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCE_OPT_EXTRACT_GIFT, GiftInfo.index, "1",
                string.Empty, null, GiftId.ToString(), null);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate((int)PBAllianceOptType.ALLIANCE_OPT_EXTRACT_GIFT, GiftInfo.index, "2",
                string.Empty, null, string.Empty, null);
        }
    }

    void GetRes()
    {
        // Gives the item manager a fresh UpdataItem anchored on this row and on itemPos.
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemParent = gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = itemPos.gameObject;
    }

    void AllianceGiftState(int State)
    {
        // All three are hidden first, so each layout only switches on what it shows.
        ItemIconExpiredSpr.gameObject.SetActive(false);
        ItemNameExp.gameObject.SetActive(false);
        ItemShowName.gameObject.SetActive(false);
        if (State == 0)//有效期领取
        {
            // Server time is converted from milliseconds to seconds to compare with expire_time. A
            // difference of exactly 0 still counts as claimable.
            long ServerTime = Game.GetServerTimeMs() / 1000;
            if (GiftInfo.expire_time - ServerTime >= 0)
            {
                GiftState = 0;
                StateBtn.gameObject.SetActive(true);
                CleanStateBtn.gameObject.SetActive(false);
                // Reads the server time again; for example, expire_time 1000 with server time 940
                // gives a 60-second countdown.
                overPlus = GiftInfo.expire_time - (Game.GetServerTimeMs() / 1000);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon, false, true, true);
                bol = true;
            }
            else
            {
                GiftState = -1;
                StateBtn.gameObject.SetActive(false);
                CleanStateBtn.gameObject.SetActive(true);
                CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                CleanStateBtnLab.color = Color.red;
                ItemIconExpiredSpr.gameObject.SetActive(true);
                ItemNameExp.gameObject.SetActive(true);
                string Icon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(Icon, false, true, true);
                if (GiftInfo.got_item_id > 0)
                {
                    ExlRow row = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                    if (row != null)
                    {
                        // When ShowNum is "-1" the amount is shown instead. Any other value is
                        // shown as the label, translated first unless it contains '%'.
                        string name = row.GetRowField(ExlField_Item.ShowNum).ToString();
                        if (name != "-1")
                        {
                            if (!name.Contains("%"))
                            {
                                name = ExlDataMgr.GetTranslation(name);
                            }
                            if (!ItemShowName.gameObject.activeSelf)
                            {
                                ItemShowName.gameObject.SetActive(true);
                            }
                            ItemShowName.text = name;
                        }
                        else
                        {
                            // Item ids 10001 to 10004 show "+" and the amount through
                            // ToQianFenHaoString. Other items show "x" and the plain number, e.g.
                            // x5.
                            if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004)
                            {
                                ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                            }
                            else
                            {
                                ItemShowName.text = "x" + GiftInfo.num.ToString();
                            }
                        }
                    }
                }
                bol = false;
            }
        }
        else
        {
            // Any state other than 0 is treated as claimed and gets a grey button label.
            GiftState = 1;
            StateBtn.gameObject.SetActive(false);
            CleanStateBtn.gameObject.SetActive(true);
            ItemIconExpiredSpr.gameObject.SetActive(true);
            ItemNameExp.gameObject.SetActive(true);
            CleanStateBtnLab.text = ExlDataMgr.GetText(4812);
            CleanStateBtnLab.color = new Color(100f / 255f, 100f / 255f, 100f / 255f);
            string Icon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(Icon, false, true, true);
            // Uses the same item label rules as the expired branch.
            if (GiftInfo.got_item_id > 0)
            {
                ExlRow row = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                if (row != null)
                {
                    string name = row.GetRowField(ExlField_Item.ShowNum).ToString();
                    if (name != "-1")
                    {
                        if (!name.Contains("%"))
                        {
                            name = ExlDataMgr.GetTranslation(name);
                        }
                        if (!ItemShowName.gameObject.activeSelf)
                        {
                            ItemShowName.gameObject.SetActive(true);
                        }
                        ItemShowName.text = name;
                    }
                    else
                    {
                        if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 || GiftInfo.got_item_id == 10004)
                        {
                            ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                        }
                        else
                        {
                            ItemShowName.text = "x" + GiftInfo.num.ToString();
                        }
                    }
                }
            }
            bol = false;
        }
    }


    string GetGiftName(int type, int level)
    {
        // Scans linearly for the first row whose QualityID equals type and whose Gift_Lv equals
        // level; null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++)
        {
            ExlRow giftTable = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (giftTable != null)
            {
                int typeId = (int)giftTable.GetRowField(ExlField_AllianceGift.QualityID);//类型ID
                int lv = (int)giftTable.GetRowField(ExlField_AllianceGift.Gift_Lv);

                if (type == typeId)
                {
                    if (level == lv)
                    {
                        // Side effect: sets the fields that the experience text, the claim request
                        // and the icon use later.
                        GiftId = (int)giftTable.GetRowField(ExlField_AllianceGift.GiftID);
                        GiftIcon = giftTable.GetRowField(ExlField_AllianceGift.Icon).ToString();
                        return ExlDataMgr.GetTranslation(giftTable.GetRowField(ExlField_AllianceGift.GiftQuality).ToString());
                    }
                }
            }
        }
        // With no match, the literal text "null" becomes the gift name, and GiftId and GiftIcon
        // stay as they were.
        return "null";
    }

}
