/*
 * Runs the speed-up window for one timed queue. InitQueueSpeedUp stores the queue type, index and
 * optional argument, then looks up the queue record. It fills the queue row and builds one item
 * row per cool-down item owned, plus one per sellable cool-down item. Item rows call
 * ClickUseSpeedItem by name, which confirms gold use, offers a multi-use box, or sends a single
 * use. Game events refresh the rows or close the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class QueueTimeSpeedUp : MonoBehaviour
{
    #region 注册
    public GameObject ItemParents;//添加道具的父级
    public GameObject QueueTimeListParents;//队列的父级
    public UIButton QueueTimeFreeBtn;//免费加速按钮
    public GameObject FreeObj;//免费加速
    public UILabel Suo;
    public UILabel FreeTimeLab;

    /// <summary>
    /// Holds the rows built by CreatItemInfoObj. Each InitQueueSpeedUp call destroys and clears
    /// them first. ItemS2CUpdate and ItemGuidInterface search this list by item id.
    /// </summary>
    private List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// 队列类型
    /// </summary>
    private int QType;

    /// <summary>
    /// 队列下标
    /// </summary>
    private int QIndex;

    /// <summary>
    /// 是否更新|条件
    /// </summary>
    private bool bol;
    /// <summary>
    /// Captured on each row creation and null until the first row exists, which is why ItemTabel
    /// checks it.
    /// </summary>
    private UIScrollView sView;

    public GameObject QueueListObj;
    #endregion

    private Color Purple = new Color(0.7372549f, 0.44705883f, 1f, 1f);

    /// <summary>
    /// The item picked by the last click. The confirmation and multi-use callbacks read it later,
    /// so a second click before they fire replaces it.
    /// </summary>
    int ThisItemId;

    public UITexture FreeIcon;

    /// <summary>
    /// Optional queue argument. QueueTimeList uses it for the lookup only when it is positive and
    /// otherwise uses -1.
    /// </summary>
    private int _ags = -1;
    
    /// <summary>
    /// Static, so it is shared by every instance. While true, item use goes through the gold branch
    /// of ClickUseSpeedItem.
    /// </summary>
    public static bool UseGold = false;

    /// <summary>
    /// The queue record found by QueueTimeList, or null if there is none. Its type and first
    /// argument decide the extra string in every speed-up request.
    /// </summary>
    net_pb.PBQueueTimeInfo info;

    #region 生命周期
    private void Awake()
    {
        if (FreeIcon != null)
        {
            // Loads the free speed-up icon only when the texture slot is wired.
            FreeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp");
        }
    }

    private void OnEnable()
    {
        // The three subscriptions added here are removed one for one in OnDisable.
        Singleton<Game>.Instance.QueueTimeUpdate += this.QueueListUpdate;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
    }

    private void ItemListClear()
    {
        // Skips entries whose objects are already gone, then empties the list so no stale
        // references remain.
        foreach (var tp in itemList)
        {
            if (tp != null && tp.gameObject != null)
            {
                Destroy(tp.gameObject);
            }
        }
        itemList.Clear();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= this.QueueListUpdate;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    void Update()
    {
        // Runs only after SpeedBtnState has enabled polling for a marching queue. Each frame it
        // formats the queue row's free-time value with text 1150. A button state of 0 greys the
        // lock label and disables the free button; any other value enables them. A missing queue
        // row disables the button and stops polling until the next initialization.
        if (bol == true)
        {
            if (QueueListObj != null)
            {
                int QueueSpare = QueueListObj.GetComponent<QueueTimeList>().QueueTimeSpare();
                FreeTimeLab.text = string.Format(ExlDataMgr.GetText(1150), DateTimeExtend.ToSmartTimeFormatString(QueueSpare));
                
                if (QueueListObj.GetComponent<QueueTimeList>().QueueBtnState() == 0)
                {
                    Suo.color = Color.gray;
                    QueueTimeFreeBtn.isEnabled = false;
                }
                else 
                {
                    Suo.color = Color.white;
                    QueueTimeFreeBtn.isEnabled = true;
                }
            }
            else
            {
                Suo.color = Color.gray;
                QueueTimeFreeBtn.isEnabled = false;
                bol = false;
            }
        }
    }
    #endregion

    #region 事件

    /// <summary>
    /// 道具更新
    /// </summary>
    /// <param name="itemId"></param>
    private void ItemS2CUpdate(int itemId)
    {
        // Re-initializes the first row with this id, reusing its own style and ext so its count
        // refreshes. The break sits inside the try, so if a UnityException is thrown it is logged
        // and the search continues with later rows.
        foreach (var tp in itemList)
        {
            if (tp != null && (tp.ItemId == itemId))
            {
                try
                {
                    tp.InitItemList(itemId, tp.ItemStyle, tp.ItemExt);
                    break;
                }
                catch (UnityException ex)
                {
                    GameDebug.Log("Error:" + ex.Message, "MyDebug=");
                }

            }
        }
    }

    /// <summary>
    /// 加速项-Use 按钮点击
    /// </summary>
    /// <param name="itemId"></param>
    private void ClickUseSpeedItem(int itemId)
    {
        ThisItemId = itemId;

        if (UseGold)
        {
            // Nonzero gold asks for confirmation showing ItemCommon.GoldCost with thousands
            // separators, and confirming calls ClickUseSpeedItem2. With zero gold the request goes
            // out at once.
            if (Singleton<Game>.Instance.RoleData[(int)EResType.GOLD] != 0)
            {
                MessageCase msg1 = new MessageCase();
                msg1.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(ItemCommon.GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickUseSpeedItem2);
            }
            else
            {
                ClickUseSpeedItem2(null);
            }
        }
        else
        {
            if (ExlField_Item.GetQuickUseById(itemId))
            {
                // The suggested count is the time left divided by the item's seconds from Arg1.
                // The division is an integer one and is then clamped to at least 1 and at most the
                // number owned. Example: 3700 s left and a 600 s item give 6. Owning 4 gives 4 and
                // Init(4, 4). Owning 10 gives 6, with the box allowing one extra: Init(6, 7). A
                // count of 1 or less skips the box and sends a single use.
                int time = QueueListObj.GetComponent<QueueTimeList>().GetQueueTimeLeft();
                int _item_time = 0;
                ExlRow item = ExlDataMgr.Item.GetRowById(ThisItemId);
                if (item != null)
                {
                    _item_time = int.Parse(item.GetRowField(ExlField_Item.Arg1).ToString());
                }
                int num = Mathf.FloorToInt(time / _item_time);
                int ItemHaveNum = Game.ItemsMgr.ItemOwnCount(ThisItemId);
                if (num < 1)
                {
                    num = 1;
                }
                if (num > ItemHaveNum)
                {
                    num = ItemHaveNum;
                }
                if (num > 1)
                {
                    GameObject box = WorldUIMain.Instance.OpenWindows("Prefabs/Items/ItemUseMoreUI", false);

                    if (num < ItemHaveNum)
                    {
                        box.GetComponent<ItemUseMoreUI>().Init(num, num + 1, ThisItemId, ClickUseSpeedItemMore);
                    }
                    else
                    {
                        box.GetComponent<ItemUseMoreUI>().Init(num, ItemHaveNum, ThisItemId, ClickUseSpeedItemMore);
                    }
                }
                else
                {
                    ClickUseSpeedItem2(null);
                }
            }
            else
            {
                ClickUseSpeedItem2(null);
            }
        }
    }

    /// <summary>
    /// 加速项-Use 多次使用
    /// </summary>
    private void ClickUseSpeedItemMore(object obj1, object obj2)
    {
        // obj1 is the count chosen in the multi-use box, unboxed to int. The request uses mode 1.
        // The first args value is sent only when info.type is 1; otherwise "0" is sent. A sound
        // plays after the request.
        if (info != null && info.args != null)
        {
            if (info.type == 1)
            {
                GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], (int)obj1);
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", (int)obj1);
            }
        }
        else
        {
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", (int)obj1);
        }
        AudioClip bulletingSoundFx = GameAssetCache.LoadAudioClip("Musics/gnmusic/youli", false, true, true);
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(bulletingSoundFx);
    }

    /// <summary>
    /// 加速项-Use 单次使用
    /// </summary>
    /// <param name="obj"></param>
    private void ClickUseSpeedItem2(object obj)
    {
        // Same rule for the extra string as the multi-use path, with the count fixed at 1.
        if (info != null && info.args != null)
        {
            if (info.type == 1)
            {
                GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], 1);
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", 1);
            }
        }
        else
        {
           
            GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", 1);
            
        }

        AudioClip bulletingSoundFx = GameAssetCache.LoadAudioClip("Musics/gnmusic/youli", false, true, true);
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(bulletingSoundFx);
    }

    /// <summary>
    /// 队列完成
    /// </summary>
    /// <param name="type"></param>
    private void QueueTimeFinish(QueueTimeType type)
    {
        // Closes the window only when the finished queue's type matches the record this window
        // shows.
        if (info != null && info.type == (int)type)
        {
            WorldUIMain.Instance.CloseUIWindow(0); //关闭加速界面
        }
    }

    private void QueueListUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        if (QueueListObj != null)
        {
            // The pushed record is not used here. The current record is looked up again by type
            // and _ags. If it still exists the queue row refreshes; otherwise the row is destroyed
            // and the last panel closes.
            net_pb.PBQueueTimeInfo _info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);

            if (_info != null)
            {
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, _ags);
            }
            else
            {
                DestroyImmediate(QueueListObj);
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    private void QueueTimeList()
    {
        // A positive _ags is used as the lookup argument and anything else becomes -1. When a
        // record exists it is fetched again and the queue row is filled with the same argument.
        // With no record, info stays null and the row is left as it was.
        if (_ags > 0)
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
        }
        else
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
        }
        if (info != null)
        {
            if (_ags > 0)
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, _ags);
            }
            else
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, 591, 585, -1);
            }
        }
    }

    /// <summary>
    /// 免费加速按钮可操作
    /// </summary>
    private void SpeedBtnState()
    {
        // Only QUEUE_MARING queues offer free speed-up. Other types hide the free area and disable
        // the button; marching queues turn on the polling in Update.
        if (QType != (int)QueueTimeType.QUEUE_MARING)
        {
            Suo.color = Color.gray;
            QueueTimeFreeBtn.isEnabled = false;
            FreeObj.SetActive(false);
        }
        else
        {
            bol = true;
        }
    }


    /// <summary>
    /// 免费加速按钮
    /// </summary>
    public void ClickSpeedFreeBtn()
    {
        
        
            if (info != null && info.args != null)
            {
                if (info.type == 1)
                {
                    // Free speed-up sends mode 2 with item id 0 and count 1, using the same
                    // extra-string rule as item use.
                    GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, info.args.values[0], 1);
                }
                else
                {
                    GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, "0", 1);
                }
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, "0", 1);
            }
    
    }

    /// <summary>
    /// 重置列表（延时操作）
    /// </summary>
    private void ItemDestroyTabel()
    {
        // Invoke finds ItemTabel by its string name, so renaming that method silently stops the
        // delayed relayout.
        this.Invoke("ItemTabel", 0.1f);
    }

    /// <summary>
    /// 重置道具列表
    /// </summary>
    private void ItemTabel()
    {
        // Lays out the table, repositions the scroll view late, then resets the scroll position
        // once a scroll view has been captured.
        ItemParents.GetComponent<UITable>().Reposition();
        ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        if (sView != null)
        {
            sView.ResetPosition();
        }
    }

    #endregion

    #region 内部数据

    /// <summary>
    /// The queue record is fetched before SpeedBtnState and before the item rows are built.
    /// Clearing the old rows first keeps repeated calls from stacking them.
    /// </summary>
    public void InitQueueSpeedUp(int QueueType, int Queueindex, int ags = -1)
    {
        _ags = ags;
        this.QType = QueueType;
        this.QIndex = Queueindex;
        this.QueueTimeList();
        this.SpeedBtnState();
        this.ItemListClear();

        // Owned cool-down items that are not sellable and have a positive count get style 1 and
        // ext 1. Since IFSell is 0 here and 1 in the next loop, an item lands in at most one loop.
        foreach (var item in Game.ItemsMgr.ItemAllList)
        {
            ExlRow line = ExlDataMgr.Item.GetRowById(item.item_id);
            if ((int)line.GetRowField(ExlField_Item.ItemType) == (int)ItemStyle.COOL_DOWN_ITEM
                && (int)line.GetRowField(ExlField_Item.IFSell) == 0 && item.num > 0)
            {
                this.CreatItemInfoObj(line, 1, 1);
            }
        }

        // Every sellable cool-down row in the table gets style 3 and ext 0, whether or not it is
        // owned. Null rows are skipped.
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_Item.ItemType) == (int)ItemStyle.COOL_DOWN_ITEM
                && (int)line.GetRowField(ExlField_Item.IFSell) == 1)
            {
                this.CreatItemInfoObj(line, 3, 0);
            }
        }
        ItemParents.GetComponent<UITable>().Reposition();
        ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    private void CreatItemInfoObj(ExlRow line, int ItemState, int ext = 0)
    {
        // Each row is a fresh ItemList prefab child of ItemParents. The zero-padded name gives id
        // 42 the name "ItemList042". The row drags the shared scroll view and calls
        // ClickUseSpeedItem on this object by name, so renaming that method breaks item use
        // silently.
        var caseList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true, true);
        int ItemId = (int)line.GetRowField(ExlField_Item.ItemID);
        GameObject itemGo = NGUITools.AddChild(this.ItemParents, caseList);
        itemGo.name = "ItemList" + string.Format("{0:d3}", ItemId);
        UIDragScrollView dragScrollView = itemGo.GetComponent<UIDragScrollView>();
        sView = this.ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        dragScrollView.scrollView = sView;
        ItemInfo itemTemp = itemGo.GetComponent<ItemInfo>();
        itemList.Add(itemTemp);
        itemTemp.ItemUIObj = this.gameObject;
        itemTemp.FunctionSendMessage = this.gameObject;
        itemTemp.FunctionName = "ClickUseSpeedItem";
        itemTemp.InitItemList(ItemId, ItemState, ext);
    }

    /// <summary>
    /// 关闭加速界面
    /// </summary>
    public void CloseUiWindow()
    {
        // Closes the same window layer that QueueTimeFinish closes.
        WorldUIMain.Instance.CloseUIWindow(0);      //关闭加速界面
    }

    public void ItemGuidInterface(int itemId)
    {
        // Renames every row with the given id to ItemList001 and repositions the table after each
        // rename. It then schedules the delayed ItemTabel pass.
        foreach (var tp in itemList)
        {
            if (tp.ItemId == itemId)
            {
                tp.gameObject.name = "ItemList" + "001";
                ItemParents.GetComponent<UITable>().Reposition();
                ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();

                
            }
        }

        ItemDestroyTabel();
    }
    #endregion
}
