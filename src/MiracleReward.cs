/*
 * Shows the reward panel for the miracle event: a list of ways to earn points, five reward
 * milestones and a progress slider. Start fills the point-way table from the IntegralData rows.
 * StartInit chooses where the score comes from. When MiracleStrct is set, it asks the server and
 * waits for the score event. Otherwise it shows zero points and picks a BermudaAward row from the
 * player's game-start days and total power. InitItem then turns that row's reward levels into the
 * PoinItem entries and calls SetSilder. SetSilder positions the slider and colours the milestones
 * that have been reached.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System;


public class MiracleReward : MonoBehaviour
{
    /// <summary>
    /// One reward milestone row. It is serializable so its widget references can be assigned in the
    /// inspector as elements of pointItemList.
    /// </summary>
    [Serializable]
    public class PoinItem
    {
        public UILabel labelTargetPoint;
        public UISprite spriteTargetPoint;

        public UILabel lableTitle;
        public UILabel labelContent;
        public UILabel labelCount;

        public UISprite spItemBg;
        public UITexture spItemIcon;
        public UISprite spriteBg;

        private int itemId;
        private int itemNum;

        /// <summary>
        /// The channel values are divided by 255 because Unity's Color takes components in the 0..1
        /// range. colorReach marks a reached milestone and colorNotReach marks one still ahead.
        /// </summary>
        private Color colorReach = new Color(255 / 255f, 132 / 255f, 41 / 255f, 1);
        private Color colorNotReach = new Color(70 / 255f, 70 / 255f, 70 / 255f, 1);

        private string tipsStr = string.Empty;
        private string nameStr = string.Empty;

        /// <summary>
        /// Always fills the text labels. The icon, quality background, tooltip strings and press
        /// handlers are set up only when the item id has a row in the Item table. With no row, the
        /// icon keeps whatever it showed before and pressing it does nothing new.
        /// </summary>
        public void InitItem(int itemId,int itemNum,long targetPoint,string labelContentStr)
        {
            this.itemId = itemId;
            this.itemNum = itemNum;

            labelContent.text = labelContentStr;
            labelTargetPoint.text = targetPoint.ToString();
            labelCount.text = "X" + itemNum;
            ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
            if (row != null)
            {
                tipsStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
                // A translated description of "0" counts as no description. That sends OnClickDown
                // down the name-only tooltip path.
                if(tipsStr=="0")
                    tipsStr = string.Empty;
                nameStr = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
                spItemBg.spriteName = GameAssetCache.GetQualityTipBg((int)row.GetRowField(ExlField_Item.ItemQuality));
                spItemIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Item.Res).ToString());

                // Reuses a LongPressEvent already on the icon, or adds one. Pressing the icon
                // opens the tooltip and releasing it closes the tooltip.
                LongPressEvent lpe = spItemIcon.GetComponent<LongPressEvent>();
                if (lpe == null)
                {
                    lpe = spItemIcon.gameObject.AddComponent<LongPressEvent>();
                }
                lpe.onPress.Add(new EventDelegate(() =>
                {
                    OnClickDown();
                }));
                lpe.onRelease.Add(new EventDelegate(() =>
                {
                    OnClickUp();
                }));

            }

        }

        public void OnChangeLanguage()
        {

        }

        /// <summary>
        /// With no description, the item name is used as a format string, with itemNum filling its
        /// placeholder. It is shown as content with an empty title at offset (10,-30). With a
        /// description, the name becomes the title and the description the content, at (0,-50),
        /// with the last flag set to true.
        /// </summary>
        public void OnClickDown()
        {
            if (tipsStr == string.Empty)
            {
                // The formatted result replaces nameStr itself, not a local copy.
                nameStr= string.Format(nameStr, itemNum);
                DesTipMgr.OnenTip(string.Empty,nameStr, spItemBg.gameObject, new Vector3(10,-30, 0), false);
            }
            else 
            {
                DesTipMgr.OnenTip(nameStr, tipsStr, spItemBg.gameObject, new Vector3(0, -50, 0),true);
            }
            

        }
        public void OnClickUp()
        {
            DesTipMgr.CloseTip();
        }
        /// <summary>
        /// Only the target-point sprite changes colour. SetReachedColor resets every item to not
        /// reached before marking the reached ones.
        /// </summary>
        public void SetColorReach(bool ifReached)
        {
            if (ifReached)//奖励已完成
            {
                spriteTargetPoint.color = colorReach;
            }
            else
            {
                spriteTargetPoint.color = colorNotReach;
            }
        }

    }

    //帮助TIP用
    public GameObject btnTopHelp;
    public GameObject btnBottomHelp;
    GameObject titlePrefab;

    //自己当日积分
    long myPoints =3000;

    //描述label
    public UILabel labelTitle;
    public UILabel labelPoint;
    public UILabel labelGetPoint;
    public UILabel labelPointNum;
    
    //进度条
    public UISlider slider;

    /// <summary>
    /// Indexed directly by reward level, so it needs at least five entries (levels 0 to 4). Level 4
    /// holds the first, lowest milestone and level 0 the last, matching the order SetSilder
    /// compares against.
    /// </summary>
    public List<PoinItem> pointItemList;

    public UITable TablePointWay;

    /// <summary>
    /// Set by WorldMiralceUI before StartInit is called. It decides whether the score and reward
    /// row come from the server or are computed locally, and whether OnDisable has an event to
    /// unsubscribe.
    /// </summary>
    public bool MiracleStrct;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        InitPointWayList();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Must run after MiracleStrct is assigned, because it branches on that flag.
    /// </summary>
    public void StartInit()
    {
            if (MiracleStrct)
            {
                 // The handler is attached before the request is sent, so the reply can't arrive
                 // unhandled.
                 Game.Instance.S2CWONDER_SEE_SCORE_Event += OnC2S_WONDER_SEE_SCORE;
                 GameSendMsg.C2S_WONDER_SEE_SCORE();

            }
            else
            {
                myPoints = 0;
                labelPointNum.text = myPoints.ToString();
                // The id is ignored on this path. InitItem looks up a row by id only when
                // MiracleStrct is set, and otherwise matches rows by days and power.
                InitItem(9999);
            }
    }

    /// <summary>
    /// The server reply carries the BermudaAward row id in key and the player's score in value.
    /// </summary>
    void OnC2S_WONDER_SEE_SCORE(PBIntKeyValue item)
    {
        myPoints = item.value;
        labelPointNum.text = myPoints.ToString();
        InitItem(item.key);
    }

    void OnDisable()
    {
        if(MiracleStrct)
            Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event -= OnC2S_WONDER_SEE_SCORE;
    }

    void OnDestroy()
    {
    }

    void OnChangeLanguage()
    {
       
    }

    /// <summary>
    /// Both help buttons open a text tip at the same offset. They differ only in the anchor object
    /// and the text id.
    /// </summary>
    public void OnClickDownTopBtn()
    {
        string tipStr = ExlDataMgr.GetText(2000211);
        DesTipMgr.OnenTip(string.Empty, tipStr, btnTopHelp, new Vector3(-250f, -70f, 0f));
    }

    public void OnClickDownBottomBtn()
    {
        string tipStr = ExlDataMgr.GetText(2000212);
        DesTipMgr.OnenTip(string.Empty, tipStr, btnBottomHelp, new Vector3(-250f, -70f, 0f));
    }

    public void OnCloseTip()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Adds one ActivityGetWayList child per IntegralData row, giving it the translated way text
    /// and the point value. Each child is named after its row ID, with one-digit IDs padded to two
    /// characters. For example, ID 7 becomes "07", so name order matches numeric order for IDs up
    /// to 99.
    /// </summary>
    void InitPointWayList()
    {
        GameObject childPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList");
        int count = ExlDataMgr.IntegralData.GetRowCount();

        for (int i = 0; i < count; i++)
        {
            ExlRow row = ExlDataMgr.IntegralData.GetRowByIndex(i);
            string key = row.GetRowField(ExlField_IntegralData.GetWay).ToString();
            string Way = ExlDataMgr.GetTranslation(key);
            string Point = row.GetRowField(ExlField_IntegralData.GetPt).ToString();

            GameObject go = NGUITools.AddChild(TablePointWay.gameObject, childPrefab);
            string temp = row.GetRowField(ExlField_IntegralData.ID).ToString();
            go.name = temp.Length == 1 ? "0" + temp : temp;
            go.GetComponent<ActivityGetWayList>().Init(Way, Point);
        }
        // Sets the flag and also repositions immediately, so the new children are laid out in this
        // frame.
        TablePointWay.repositionNow = true;
        TablePointWay.Reposition();
    }

    /// <summary>
    /// Picks a BermudaAward row, then fills each milestone from that row's reward list and updates
    /// the slider. If no row is found, the items and slider are left unchanged.
    /// </summary>
    void InitItem(int id)
    {
        ExlRow myRow = null;
        if (MiracleStrct)
        {
             myRow = ExlDataMgr.BermudaAward.GetRowById(id);
        }
        else
        {
            long UsePower = Game.Instance.GetTotalPower();
            int Days= Game.Instance.GameStartDays;
            // The first row in table order that matches wins. AreaStart and PowerRange must each
            // split into exactly two comma-separated numbers, or the row is skipped. An upper
            // bound of -1 means no upper limit.
            for (int i = 0; i < ExlDataMgr.BermudaAward.GetRowCount(); i++)
            {
                ExlRow tempRow = ExlDataMgr.BermudaAward.GetRowByIndex(i);
                if (tempRow != null)
                {
                    string[] DayStr = tempRow.GetRowField(ExlField_BermudaAward.AreaStart).ToString().Split(',');
                    string[] PowerStr = tempRow.GetRowField(ExlField_BermudaAward.PowerRange).ToString().Split(',');
                    if (DayStr.Length == 2 && PowerStr.Length == 2)
                    {
                        if (  (Days >= int.Parse(DayStr[0]) && Days <= int.Parse(DayStr[1])) && (UsePower >= long.Parse(PowerStr[0]) && UsePower <= long.Parse(PowerStr[1])))
                        {
                            myRow = tempRow;
                            break;
                        }
                        else if (long.Parse(PowerStr[1]) == -1 && (UsePower >= long.Parse(PowerStr[0]) && Days >= int.Parse(DayStr[0]) && Days <= int.Parse(DayStr[1])))
                        {
                            myRow = tempRow;
                            break;
                        }
                        else if (int.Parse(DayStr[1]) == -1 && (Days >= int.Parse(DayStr[0]) && UsePower >= long.Parse(PowerStr[0]) && UsePower <= long.Parse(PowerStr[1])))
                        {
                            myRow = tempRow;
                            break;
                        }
                        else if (long.Parse(PowerStr[1]) == -1 && int.Parse(DayStr[1]) == -1 &&(UsePower >= long.Parse(PowerStr[0]) && Days >= int.Parse(DayStr[0])))
                        {
                            myRow = tempRow;
                            break;
                        }
                        
                    }
                    
                }
            }
        }
        if(myRow !=null)
        {
            // Each result's level selects both its target variable and its pointItemList slot.
            // Level 4 goes to target1 and level 0 to target5. A level outside the list's index
            // range makes the indexing throw.
            List<ExlField_BermudaAward.RewardInfoResult> resultList = ExlField_BermudaAward.GetResultByRow(myRow);
            long target1=0;
            long target2=0;
            long target3=0;
            long target4=0;
            long target5=0;
            if (resultList != null)
            {
                resultList.ForEach((item) =>
                    {
                        if (item.level == 4)
                            target1 = item.targetPoint;
                        else if (item.level == 3)
                            target2 = item.targetPoint;
                        else if (item.level == 2)
                            target3 = item.targetPoint;
                        else if (item.level == 1)
                            target4 = item.targetPoint;
                        else if (item.level == 0)
                            target5 = item.targetPoint;
                        pointItemList[item.level].InitItem(item.id,item.num,item.targetPoint,item.nameStr);
                    });

                SetSilder(target1, target2, target3, target4, target5);
            }

        }
    }
    /// <summary>
    /// Splits the slider into five equal segments of 0.2, one per milestone. Within a segment the
    /// fill is linear between the two targets. Example: targets 100 and 300 with 200 points gives
    /// (200-100)/(300-100)/5+0.2 = 0.3. Below the first target, 50 points against 100 gives
    /// 50/(100*5) = 0.1. This assumes target1 through target5 are strictly increasing.
    /// </summary>
    void SetSilder(long target1, long target2, long target3,long target4,long target5)
    {
        if(myPoints<target1)
        {
            slider.value = (float)myPoints / (target1*5);
            SetReachedColor(null);
        }
        else if (myPoints < target2)
        {
            slider.value =((float)myPoints-target1) / ((float)target2 - (float)target1)/5f+0.2f;
            // The arrays list pointItemList indices. Once target1 (level 4) is reached, index 4 is
            // coloured, and each later segment adds the next lower index.
            SetReachedColor(new int[]{4});
        }
        else if (myPoints < target3)
        {
            slider.value = ((float)myPoints - target2) / ((float)target3 - (float)target2) / 5f + 0.4f;
            SetReachedColor(new int[] { 4, 3 });
        }
        else if (myPoints < target4)
        {
            slider.value = ((float)myPoints - target3) / ((float)target4 - (float)target3) / 5f + 0.6f;
            SetReachedColor(new int[] { 4, 3, 2 });
        }
        else if (myPoints < target5)
        {
            slider.value = ((float)myPoints - target4) / ((float)target5 - (float)target4) / 5f + 0.8f;
            SetReachedColor(new int[] { 4, 3, 2, 1 });
        }
        else
        {
            slider.value = 1f;
            SetReachedColor(new int[] { 4, 3, 2, 1, 0 });
        }

    }

    /// <summary>
    /// A null array leaves every milestone in the not-reached colour.
    /// </summary>
    void SetReachedColor(int[] array)
    {
        pointItemList.ForEach((item) =>
        {
            item.SetColorReach(false);
        });
        if(array!=null)
        {
            for (int i = 0; i < array.Length;i++ )
            {
                pointItemList[array[i]].SetColorReach(true);
            }
        }

    }
}
