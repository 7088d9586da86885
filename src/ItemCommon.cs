/*
 * Builds and drives a scrollable item panel. InitItemCommon reads a comma-separated id list from
 * the item-box table row, and for each id InitItem adds one row per owned, unsellable item with a
 * positive count and one row per sellable table entry. Lists longer than loadPerNumSwith entries
 * are built a few ids per frame in Update instead of all at once. Each row calls back into
 * ClickUseItem when the item is owned, or ClickBuyItem otherwise, and a use goes either to a
 * caller-supplied ItemUseFunction or to the server, with ProduceId choosing the message. Game
 * events subscribed in OnEnable close the loading indicator, and ItemUpdate refreshes the matching
 * rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class ItemCommon : MonoBehaviour
{
    /// <summary>
    /// Callback that receives ObjFunction as msg and the chosen item id; when InitItemCommon sets
    /// it, UseItem calls it instead of sending a use request to the server.
    /// </summary>
    public delegate void ItemUseFunction(object msg, int itemId);

    public GameObject QueuetimeObj;
    public GameObject ItemParents;
    public GameObject ItemTypeBtnPanel;
    public UILabel MyStoreNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    public UIRadioButton[] RadionBtn;
    public UISprite[] NumBg;
    public UISprite[] ResSpr;
    public GameObject None;

    public UILabel Title;
    public UISprite BgSpr;

    /// <summary>
    /// Static, so the amount shown in the buy confirmation is shared by every panel instance; no
    /// code in this class assigns it.
    /// </summary>
    public static int GoldCost = 0;

    public UILabel ElectricUpdateLab;
    public UISprite ElectricUpdateStateSpr;
    public UILabel UraniumUpdateLab;
    public UISprite UraniumUpdateStateSpr;
    public UILabel OilUpdateLab;
    public UISprite OilUpdateStateSpr;

    private readonly List<ItemInfo> itemList = new List<ItemInfo>(); 
    /// <summary>
    /// Start only builds the resource view when Type is ItemResourceCommonPanel; InitItemResources
    /// sets that mode and InitItemCommon resets it to the plain panel.
    /// </summary>
    private ItemCommonType Type = ItemCommonType.ItemCommonPanel;
    ItemBox myResourcesType = ItemBox.ResourcesStone;
    /// <summary>
    /// Once true, Update refreshes the three resource labels every second; InitItemRes and
    /// LoadingOver2 set it and nothing here clears it.
    /// </summary>
    private bool bol;
    private UIScrollView sView;
    /// <summary>
    /// Item box id of the current list; ClickBuyItem2 reads it to choose between buy-and-use and a
    /// plain buy.
    /// </summary>
    int ThisItemBox = 0;
    /// <summary>
    /// Lets InitItemResources called before Start leave the building to Start, and build at once
    /// when called after.
    /// </summary>
    private bool hasInit = false;
    //直接计费处理。
    int ProduceId = -1;
    //是否增益道具（显示为堆叠器原因而需要两层window）
    bool IsTwoLaberWindow = false;
    //切帧控制
    int loadPerNum = 1;
    int loadPerTimes = 2;//一次几条 
    int loadPerNumSwith = 6;//控制总数低于该数值不需要 （目前为6）
    /// <summary>
    /// Holds the item id between ClickBuyItem and the confirmation callback ClickBuyItem2, which
    /// receives no id of its own.
    /// </summary>
    int ThisItemId = 0;

    void Awake()
    {
        // Reset on Awake, so a new instance sends the plain use message until InitExpProduceId is
        // called.
        ProduceId = -1;
    }

    void Start()
    {
        if (!hasInit)
        {
            if (Type == ItemCommonType.ItemResourceCommonPanel)
            {
                InitItemRes(myResourcesType);
            }
        }
        // Lays out the rows once the panel starts, whichever path built them.
        UIScrollView scrollView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        scrollView.RepositionLate();
        hasInit = true;
    }

    private void OnEnable()
    {
        // Every subscription here has a matching removal in OnDisable, so a disabled panel ignores
        // these events.
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        //体力
        Singleton<Game>.Instance.VIPTime += LoadingOver;
        //Gold 和 体力
        Singleton<Game>.Instance.VIPPoint += LoadingOver;
        //经验
        Singleton<Game>.Instance.HeroExpUpdate += LoadingOver;
        //资源
        Singleton<Game>.Instance.OnResourceUpdate += LoadingOver2;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.VIPTime -= LoadingOver;
        Singleton<Game>.Instance.VIPPoint -= LoadingOver;
        Singleton<Game>.Instance.HeroExpUpdate -= LoadingOver;
        Singleton<Game>.Instance.OnResourceUpdate -= LoadingOver2;
    }

    //购买道具(块体作用的道具)
    private void ClickBuyItem(int itemId)
    {
        ThisItemId = itemId;
        // When RoleData[209] is nonzero the purchase first goes through a confirmation box showing
        // GoldCost; otherwise it is sent at once.
        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            MessageCase boxString = new MessageCase();
            boxString.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickBuyItem2, null);
        }
        else
        {
            ClickBuyItem2(null);
        }
    }
    //购买道具2
    private void ClickBuyItem2(object obj)
    {
        LittleLoading.Open(10f);

        // Buff gain, buff resource and buff time boxes, BoundGot, and every box id from
        // ProtectTool to TeleportTool inclusive buy and apply the item in one request; all other
        // boxes only buy.
        if (ThisItemBox == (int)ItemBox.BuffGain || ThisItemBox == (int)ItemBox.BuffRes ||
            ThisItemBox == (int)ItemBox.BuffTime || ThisItemBox == (int)ItemBox.BoundGot || (ThisItemBox <= (int)ItemBox.TeleportTool && ThisItemBox >= (int)ItemBox.ProtectTool))
        {
            // ProduceId of -1 means none was set, and 0 is sent in its place.
            if (ProduceId != -1)
            {
                GameSendMsg.C2SItemBuyAndUse(ThisItemId, ProduceId);
            }
            else
            {
                GameSendMsg.C2SItemBuyAndUse(ThisItemId, 0);
            }
        }
        else
        {
            GameSendMsg.C2SItemBuy(ThisItemId);
        }
    }
    //发送后的等待回调
    private void LoadingOver()
    {
        LittleLoading.Close();
        ShowTipMessage();
    }
    //发送后的等待回调2
    private void LoadingOver2( int type)
    {
        // Besides closing the wait indicator, this turns on the once-a-second resource label
        // refresh in Update.
        bol = true;
        LittleLoading.Close();
        ShowTipMessage();
        ResUpdate();
        
    }
    private void ResUpdate()
    {
    }

    private void ShowTipMessage()
    {
    }

    private void ItemS2CUpdate(int itemId)
    {
        // Every row with that id is re-initialised with its stored style and ext, so an owned row
        // and a shop row for the same id both refresh.
        foreach (ItemInfo its in itemList)
        {
            if (its.ItemId == itemId)
            {
                its.InitItemList(itemId, its.ItemStyle, its.ItemExt);
            }
        }
    }
    //年轮变化
    private void ItemDestroyTabel()
    {
        // Deferred by 0.1 s so rows destroyed this frame have left the hierarchy before the table
        // repositions and the empty marker is chosen by child count.
        Invoke("ItemTabel",0.1f);
    }
    //年轮变化2
    private void ItemTabel()
    {
        ItemParents.GetComponent<UITable>().Reposition();
        // sView is only set in CreatMyItemList, so the empty marker is only updated after at least
        // one row has been created.
        if (sView != null)
        {
            sView.ResetPosition();
            if (ItemParents.transform.childCount != 0)
            {
                None.SetActive(false);
            }
            else
            {
                None.SetActive(true);
            }
        }
    }
    //帧数计
    int boxRuleforLoadPer = 0;
    int loadPerJS = 0;
    int loadperIndex = 0;
    /// <summary>
    /// 更新 是否刷新表格数据
    /// </summary>
    private void Update()
    {
        // Each frame loadPerJS becomes 1, which with loadPerNum 1 passes the check, loads
        // loadPerTimes ids and resets the counter; with 8 ids and loadPerTimes 2 that is ids 0-1,
        // 2-3, 4-5 and 6-7 over four frames.
        if (isLoadPerZ)
        {
            loadPerJS++;
            int ClassTimes = loadPerTimes;
            if (loadPerJS - loadPerNum <= 0)
            {
                for (int i = 0; i < ClassTimes; i++)
                {
                    if (loadperIndex < values.Length)
                    {
                        int boxId = int.Parse(values[loadperIndex++]);
                        if (boxRuleforLoadPer == 0)
                        {
                            InitItem(boxId, 0);
                        }
                        else
                        {
                            InitItem(boxId, 1);
                        }                        
                    }
                } 
                loadPerJS = 0;
            }

            // Clears the batch state once every id is consumed; InitItemCommon sets loadPerNum
            // back to 1 before the next batched load.
            if (loadperIndex >= values.Length)
            {
                isLoadPerZ = false;
                loadPerJS = 0;
                loadPerNum = 0;
                loadperIndex = 0;
                boxRuleforLoadPer = 0;
            }
            
         
        }
        //刷新
        if(!bol)
            return;
        // currTime starts at 0, so the first frame after bol turns true refreshes the labels at
        // once, then once per second.
        currTime -= Time.deltaTime;
        if (currTime <= 0)
        {
            MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
            MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
            MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
            currTime = 1.0f;
        }
    }
    //清除item
    private void ItemListClear()
    {
        // Destroys only the rows tracked in itemList; InitItemCommon also clears every child of
        // ItemParents.
        foreach (ItemInfo item in itemList)
        {
            if (item != null && item.gameObject != null)
            {
                Destroy(item.gameObject);
            }
        }
        itemList.Clear();
    }
    float currTime;
    //创建Item list
    private void CreatMyItemList(int itemId, int ItemState, int ext = 0)
    {
        // Each call loads the row prefab and adds a new copy as a child of ItemParents.
        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true, true);
        GameObject item = NGUITools.AddChild(ItemParents, prefab);
        // Items whose type state is true are all named ItemList000; others get the id zero-padded
        // to three digits, e.g. id 7 gives ItemList007.
        if (ExlField_Item.GetItemTypeState(itemId) == true)
        {
            item.name = "ItemList" + "000";
        }
        else
        {
            item.name = "ItemList" + string.Format("{0:d3}", itemId);
        }
        UIDragScrollView drasV = item.GetComponent<UIDragScrollView>();
        // Each row is linked to the parent scroll view so that dragging a row scrolls the list.
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        drasV.scrollView = sView;

        ItemInfo its = item.GetComponent<ItemInfo>();
        itemList.Add(its);
        its.ItemUIObj = this.gameObject;

        its.FunctionSendMessage = this.gameObject;
        // Whether the row buys or uses is decided from the owned count at the moment it is
        // created.
        if (Game.ItemsMgr.ItemOwnCount(itemId) == 0)
        {
            its.FunctionName = "ClickBuyItem";
        }
        else
        {
            its.FunctionName = "ClickUseItem";
        }
        its.InitItemList(itemId, ItemState, ext);
    }

    //使用道具Click
    private void ClickUseItem(int itemId)
    {     
        //如果是可以点选快速使用道具
        if (ExlField_Item.GetQuickUseById(itemId))
        {
            // With more than one owned, ItemUseMoreUI opens with 1, the owned count and UseItem as
            // its callback; with one owned, UseItem gets a count of 1 directly.
            int num = Game.ItemsMgr.ItemOwnCount(itemId);
            //且使用数量不小与1，弹出一个选择数量的窗口
            if (num > 1)
            {
                GameObject obj = WorldUIMain.Instance.OpenWindows("Prefabs/Items/ItemUseMoreUI");
                obj.GetComponent<ItemUseMoreUI>().Init(1, num, itemId, UseItem);
            }else   //否则走普通使用道具
            {
                UseItem((object)1, itemId);
            }
        }
        else
        {
            UseItem((object)1, itemId);
        }
    }

    //无所调UseItem回调
    private void UseItem(object obj1, object obj2)
    {
        // A count of zero or less is raised to 1.
        int useNum = (int)obj1;
        if (useNum <= 0)
        {
            useNum = 1;
        }
        int itemId = (int)obj2;
        // A function passed to InitItemCommon takes over the use; without one the use request is
        // sent to the server.
        if (this.ItemFunctionEvt != null)
        {
            // For item ids 95 and 96, ObjFunction is read as a march id whose march must be
            // waiting for battle, returning or waiting for instance; otherwise text 3904 is shown
            // and the function is not called.
            if (itemId == 95 || itemId == 96)
            {
                // In the world view the march is looked up through its march manager; outside it,
                // the player's battle march list is searched instead.
                if (WorldUIMain.Instance.isInWorld)
                {
                    int marchId = (int)ObjFunction;
                    WorldMarchMgr mgr = World.Instance.GetWorldMarchMgr(marchId);
                    if (mgr == null || (mgr.marchState != (int)March.MarchState.WaitForBattle && mgr.marchState != (int)March.MarchState.Returning && mgr.marchState != (int)March.MarchState.WaitForInstance))
                    {
                        if (mgr == null)
                        {
                            GUIDebugger.AddDebugString("MGR = NULL!");
                        }
                        else
                        {
                            GUIDebugger.AddDebugString("marchState = WRONG!");
                        }
                        MessageCase assets = new MessageCase();
                        assets.ShowSingleBtn(ExlDataMgr.GetText(3904));
                    }
                    else
                    {
                        this.ItemFunctionEvt((object)ObjFunction, itemId);
                    }
                    return;
                }
                else
                {
                    int marchId = (int)ObjFunction;
                    foreach (KeyValuePair<int, PBMarchInfo> kvp in Game.MyMarchListMgr.MyBattleMarchInfoList)
                    {
                        if (kvp.Value.state == (int)March.MarchState.WaitForBattle ||
                            kvp.Value.state == (int)March.MarchState.Returning ||
                            kvp.Value.state == (int)March.MarchState.WaitForInstance)
                        {
                            if (kvp.Value.marchId == marchId)
                            {
                                this.ItemFunctionEvt((object)ObjFunction, itemId);
                                return;
                            }
                        }
                    }
                    MessageCase assets = new MessageCase();
                    assets.ShowSingleBtn(ExlDataMgr.GetText(3904));
                }
            }
            else
            {
                this.ItemFunctionEvt((object)ObjFunction, itemId);
            }
        }
        else
        {
            LittleLoading.Open(10f);
            // Items whose type state is true ignore the chosen count and send the whole owned
            // amount.
            if (ExlField_Item.GetItemTypeState(itemId) == true)
            {
                useNum = Game.ItemsMgr.ItemOwnCount(itemId);
            }
            GameDebug.Log("发送了使用道具的消息：" + ProduceId + " " + itemId + " " + useNum, "MyDebug=");
            // A ProduceId set by InitExpProduceId switches to the exp-use message, which carries
            // it.
            if (ProduceId == -1)
            {
                GameSendMsg.C2SItemUSe(itemId, useNum);
            }
            else
            {
                GameSendMsg.C2SExpItemUSe(ProduceId, itemId, useNum);
            }
        }
    }

    private void InitItem(int boxId, int boxRule)
    {
        // In rule 0 boxId is matched against the item type, in rule 1 against the item id; owned
        // items with IFSell 0 and a positive count are added first with state 1, then each
        // matching table row with IFSell 1 is added with state 2.
        List<PBItem> tpList = Game.ItemsMgr.ItemAllList;
        if (boxRule == 0)
        {
            //展示自己的道具箱子
            foreach (PBItem itemData in tpList)
            {
                ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemData.item_id);
                if (itemRow == null)
                    continue;
                int box = (int)itemRow.GetRowField(ExlField_Item.ItemType);
                int ifSell = (int)itemRow.GetRowField(ExlField_Item.IFSell);
                if (box == boxId && ifSell == 0 && itemData.num > 0)
                {
                    CreatMyItemList(itemData.item_id, 1, 1);
                } 
            }
            // Null rows are skipped, so index positions without a row are passed over.
            for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
            {
                ExlRow itemRow = ExlDataMgr.Item.GetRowByIndex(i);
                if (itemRow == null)
                    continue;
                int box = (int)itemRow.GetRowField(ExlField_Item.ItemType);
                int typeId = (int)itemRow.GetRowField(ExlField_Item.ItemID);
                int ifSell = (int)itemRow.GetRowField(ExlField_Item.IFSell);
                if (box == boxId && ifSell == 1)
                {
                    CreatMyItemList(typeId, 2);//2
                }
            }
        }
        else
        {
            //道具类型是ItemId
            foreach (PBItem itemData in tpList)
            {
                ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemData.item_id);
                if (itemRow == null)
                    continue;
                int box = (int)itemRow.GetRowField(ExlField_Item.ItemID);
                int ifSell = (int)itemRow.GetRowField(ExlField_Item.IFSell);
                if (box == boxId && ifSell == 0 && itemData.num > 0)
                {
                    CreatMyItemList(itemData.item_id, 1, 1);
                }
                
            }
            for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
            {
                ExlRow itemRow = ExlDataMgr.Item.GetRowByIndex(i);
                if (itemRow == null)
                    continue;
                int typeId = (int)itemRow.GetRowField(ExlField_Item.ItemID);
                int ifSell = (int)itemRow.GetRowField(ExlField_Item.IFSell);
                if (typeId == boxId && ifSell == 1)
                {
                    CreatMyItemList(typeId, 2);//2
                }
            }
        }

        
        // Runs after each id, so during batched loading the empty marker and the layout update as
        // rows arrive.
        if (ItemParents.transform.childCount != 0)
        {
            None.SetActive(false);
        }
        else
        {
            None.SetActive(true);
        }
        ItemParents.GetComponent<UITable>().Reposition();
        UIScrollView scrollView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();


        scrollView.RepositionLate();
    }

    //function的方法体
    ItemUseFunction ItemFunctionEvt;
    /// <summary>
    /// Handed back to ItemFunctionEvt and, for item ids 95 and 96, read as a march id.
    /// </summary>
    object ObjFunction;
    //添加方法体事件
    private void InitFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            // The delegate is replaced, so reopening the panel with a new function drops the
            // earlier one.
            ItemFunctionEvt = function;
        }
    }
    //刷新资源显示
    private void ResourcesNum()
    {
        MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }

    /// <summary>
    /// 初始化资源
    /// </summary>
    /// <param name="resourcesType"></param>
    public void InitItemResources(ItemBox resourcesType = ItemBox.ResourcesStone)
    {
        // Clears the rows and switches to resource mode; if Start has not run yet, the building
        // waits for Start.
        ItemListClear();
        Type = ItemCommonType.ItemResourceCommonPanel;
        myResourcesType = resourcesType;
        if (hasInit)
        {
            InitItemRes(myResourcesType);
        }
    }

    public void isTwoLayerWindow()
    {
        IsTwoLaberWindow = true;
    }
    
    /// <summary>
    /// 初始化资源详情
    /// </summary>
    /// <param name="resourcesType"></param>
    private void InitItemRes(ItemBox resourcesType)
    {
        // Maps Stone, Wood and Silver to radio index 0, 1 and 2; any other type falls back to
        // index 0.
        BgSpr.height = 625;
        ItemTypeBtnPanel.SetActive(true);
        bol = true;
        int i = 0;
        if (resourcesType == ItemBox.ResourcesStone)
        {
            i = 0;
        }
        else if (resourcesType == ItemBox.ResourcesWood)
        {
            i = 1;
        }
        else if (resourcesType == ItemBox.ResourcesSilver)
        {
            i = 2;
        }
        // Clicks the chosen radio button by message, then gives that button state 0 and the other
        // two state 1.
        RadionBtn[i].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        for (int c = 0; c < 3; c++)
        {
            if (c == i)
            {
                Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[c].gameObject, NumBg[c], ResSpr[c]);
            }
            else
            {
                Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[c].gameObject, NumBg[c], ResSpr[c]);
            }
        }
    }

    /// <summary>
    /// 初始化整个东西列表
    /// </summary>
    /// <param name="itemBox">道具的box</param>
    /// <param name="function">必要的操作</param>
    /// <param name="msgObj">function操作用的obj</param>
    public void InitItemCommon(int itemBox ,ItemUseFunction function = null, object msgObj = null)
    {
        ThisItemBox = itemBox;

        //如果是队列加速功能  特殊
        if (itemBox == (int)ItemBox.QueueTimeTool)
        {
            // For the queue-time box msgObj is read as an int march id, and the matching battle
            // march is shown in QueuetimeObj.
            QueuetimeObj.SetActive(true);
            QueueTimeMarchInItem want = QueuetimeObj.GetComponent<QueueTimeMarchInItem>();
            foreach (var ite in Game.MyMarchListMgr.MyBattleMarchInfoList)
            {
                if (ite.Value.marchId == (int)msgObj)
                {
                    //修正ui的位置
                    UIPanel uiqueue = ItemParents.transform.parent.gameObject.GetComponent<UIPanel>();
                    BgSpr.height = 625;
                    want.InitPBMarchInfo(ite.Value);
                    break;
                }
            }
        }
        else
        {
            QueuetimeObj.SetActive(false);
        }

        // Resets to the plain panel mode even when called from a resource button.
        ItemListClear();
        Type = ItemCommonType.ItemCommonPanel;
        NGUITools.ClearChildren(ItemParents.transform);
        ObjFunction = msgObj;
        // A null function keeps whichever function was set before.
        InitFunction(function);
        Title.text = ExlField_ItemBox.GetItemBoxName(itemBox);
        ExlRow itemboxRow = ExlDataMgr.ItemBox.GetRowById(itemBox);

        if (itemboxRow != null)
        {
            // TypeOrID holds ids separated by commas, e.g. "3,5" gives two InitItem calls; BoxRule
            // says whether they are item types or item ids.
            String values1 = itemboxRow.GetRowField(ExlField_ItemBox.TypeOrID).ToString();
             values = values1.Split(','); 
            ItemParents.GetComponent<UITable>().sorting = UITable.Sorting.None;
            int boxRule = (int)itemboxRow.GetRowField(ExlField_ItemBox.BoxRule);
            isLoadPerZ = false;
            loadPerJS = 0;
            loadperIndex = 0;
            // More than loadPerNumSwith ids (7 or more with the value 6) go to the per-frame
            // loader in Update; fewer are all built now.
            if (values.Length > loadPerNumSwith)
            {
                isLoadPerZ = true;
                boxRuleforLoadPer = boxRule;
                loadPerNum = 1;
            }else{
                for (int i = 0; i < values.Length; i++)
                {
                    int boxId = int.Parse(values[i]);
                    if (boxRule == 0)
                    {
                        InitItem(boxId, 0);
                    }
                    else
                    {
                        InitItem(boxId, 1);
                    }
                }
            }
           
        }

    }
   

    /// <summary>
    /// Ids of the current box, shared between InitItemCommon and the batch loader in Update.
    /// </summary>
    private string[] values;
    private bool isLoadPerZ;

    /// <summary>
    /// 额外的一个接口 （专属于礼包相关的立即使用进入） 
    /// </summary>
    /// <param name="ProduceId"></param>
    public void InitExpProduceId(int ProduceId)
    {
        // Stays set for the life of the panel; only Awake puts it back to -1.
        this.ProduceId = ProduceId;
    }

    /// <summary>
    /// 关闭当前窗口
    /// </summary>
    public void CloseUIWindow()
    {
        // A two-layer window closes only its own object; otherwise CloseUIWindow(0) is used.
        if (IsTwoLaberWindow)
        {
            WorldUIMain.Instance.CloseWindows(gameObject);
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }

    private void ClickStoneBtn()
    {
        // Each resource button rebuilds the list for its box, which also puts Type back to the
        // plain panel, then marks its own button with state 0 and the others with state 1.
        InitItemCommon((int)ItemBox.ResourcesStone);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }

    private void ClickWoodBtn()
    {
        InitItemCommon((int)ItemBox.ResourcesWood);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }

    private void ClickSilverBtn()
    {
        InitItemCommon((int)ItemBox.ResourcesSilver);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }
}
