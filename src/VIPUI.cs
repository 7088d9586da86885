/*
 * Drives the VIP panel. It fills in labels for level, points, login reward and remaining active
 * time, builds one VIPItem and one level mark per VIPLimit row, and keeps a progress slider in
 * step. InitVIP must run once to create the items; InitVIP2, raised by the game's VIP events, only
 * refreshes the items already stored in vititemlist. When the centered item changes, ShowDetaiel
 * picks a direction and slides the two VipDetailUI panels. ShowCountDown runs every frame, so the
 * effect and active-button label follow the countdown even after an init set them from
 * GetifActive.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class VIPUI : MonoBehaviour {
    public GameObject TableOb;
    public GameObject Effect;
    public GameObject VIPEffect;
    public UIScrollView Scrollview;
    public UISlider slider;
    public UITexture MyHeadImg;
    public UILabel ThisLevelLabel;
    public UILabel ThisPointLable;
    public UILabel Remaintime;
    public UILabel totalPoints;
    public UILabel NextLogin;
    public UILabel currentStreak;  //已登陆天数
    public GameObject ItemParent;
    public GameObject SilderParent;
    public UIButton AddPointBtn;
    public UILabel AddPointBtnLabel;
    public UILabel ActiveBtnLabel;  //开启倒计时标签
    public UICenterOnChild CenterOnChild;
    public VipDetailUI DetailUI1;
    public VipDetailUI DetailUI2;

    GameObject Item;
    GameObject VipLevelMark;
    GameObject titlePrefab;
    
    /// <summary>
    /// Last value read from the VIP manager's CountDown, shown in seconds.
    /// </summary>
    double countdown;
    /// <summary>
    /// Ends up as the NeedPt of the last row read, because every row overwrites it. ShowButton
    /// compares the player's points against this value.
    /// </summary>
    int maxPoint;
    int ThisLevel;
    int OldLevel;

    /// <summary>
    /// Maps a VIP level to its item. Dictionary.Add throws on a duplicate key, so InitVIP can run
    /// only once per instance unless the map is cleared.
    /// </summary>
    Dictionary<int, VIPItem> vititemlist = new Dictionary<int, VIPItem>();

    /// <summary>
    /// Height and Width are not read by any method shown here.
    /// </summary>
    private static readonly int Height = 130;
    private static readonly int Width = 120;

    /// <summary>
    /// The effect starts hidden. Prefabs are loaded once here and instantiated later by InitVIP.
    /// </summary>
    void Awake()
    {
        Effect.SetActive(false);
        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true) as GameObject;
        Item = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItem", false, true, true) as GameObject;
        VipLevelMark = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPLevelMark", false, true, true) as GameObject;
        HeadIconInit(Singleton<Game>.Instance.ClientRoleInfo.avatar);
    }

    /// <summary>
    /// Each handler added here is removed in OnDisable, so repeated enable and disable cycles keep
    /// a single subscription.
    /// </summary>
    void OnEnable()
    {
        CenterOnChild.onFinished += ShowDetaiel;
        Singleton<Game>.Instance.VIPTime += InitVIP2;
        Singleton<Game>.Instance.VIPPoint += InitVIP2;
        Singleton<Game>.Instance.VIPLevel += InitVIP2;
        Singleton<Game>.Instance.ShowEffect += ShowEffect;
    }

    void OnDisable()
    {
        CenterOnChild.onFinished -= ShowDetaiel;
        Singleton<Game>.Instance.VIPTime -= InitVIP2;
        Singleton<Game>.Instance.VIPPoint -= InitVIP2;
        Singleton<Game>.Instance.VIPLevel -= InitVIP2;
        Singleton<Game>.Instance.ShowEffect -= ShowEffect;
    }

    void ShowEffect(bool ifshow)
    {
        if (Effect != null)
        {
            Effect.SetActive(ifshow);
        }
    }

    void Update()
    {
        ShowCountDown();
    }

    //----------------------------------头像初始化------------------------------
    private void HeadIconInit(string avatar)
    {        
        string address = "Textures/HeadIcons/" + avatar;
        MyHeadImg.mainTexture = GameAssetCache.LoadTexture(address, false, true, true);
    }

    //---------------------------------界面-----------------------------------
    public void InitVIP()
    {
        // The countdown is shown first, so the remaining-time label is filled before the rest of
        // the panel is built.
        ShowCountDown();
        //--标题
        GameObject obj = NGUITools.AddChild(base.gameObject, titlePrefab);
        CommonUITitleSmall title = obj.GetComponent<CommonUITitleSmall>();
        // Passes text 2612 as the title, along with the strategy id looked up for this UI.
        title.Init(ExlDataMgr.GetText(2612), ExlField_StrategyId.GetUIToStrategyId("VIPUI"), true);

        int level = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        ThisLevelLabel.text = "VIP " + level;
        ShowNestLogin(level);
        int pointNow = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(pointNow));
        ThisPointLable.text = "("+ GameCoinUtil.ToQianFenHaoString(pointNow) + ")";

        // This sets the effect and label from GetifActive, but ShowCountDown overwrites them on
        // the next Update based on the countdown.
        if (Game.VIPMgr.GetifActive()==true)
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }

        // Walks the VIPLimit rows by index. The null check skips any index that has no row.
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); ++i)
        {
            ExlRow rows = ExlDataMgr.VIPLimit.GetRowByIndex(i);
            if (rows != null)
            {
                int levelData = (int)rows.GetRowField(ExlField_VIPLimit.VIP);
                int pointData = (int)rows.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = pointData;
                // Rows with VIP 0 get no item or mark, so level 0 never appears in vititemlist.
                if (levelData != 0)
                {
                    GameObject vipItem = NGUITools.AddChild(ItemParent, Item);
                    vipItem.name ="VIP"+ levelData;
                    VIPItem item = vipItem.GetComponent<VIPItem>();
                    vititemlist.Add(levelData, item);

                    item.InitVIPItem(levelData, level);          //子项

                    UIDragScrollView sv = vipItem.GetComponent<UIDragScrollView>();
                    sv.scrollView = Scrollview;

                    GameObject VIPObj = NGUITools.AddChild(SilderParent, VipLevelMark);
                    // Marks are spaced 63 units apart. Level 1 sits at x = -285 and level 10 at x
                    // = 282.
                    VIPObj.transform.localPosition = new Vector3((float)(levelData * 63 - 348), -47, 0f);
                    VIPLevelMark VIPitem = VIPObj.GetComponent<VIPLevelMark>();
                    VIPitem.InitVIPLevelMark(levelData, pointData);

                }
                if (levelData == 0)
                {
                }
                else if (levelData == 10)
                {

                }
                else
                {
                    // The bar is split into nine equal segments for levels 1 to 9. Within the
                    // player's segment, the fill is progress from this level's NeedPt to the next
                    // row's. Example: level 3, 1500 points, NeedPt 1000 and next 2000 give
                    // (500/1000)/9 + 2/9 ≈ 0.278. Level 10 has no next row, so it is handled
                    // separately.
                    if (level == levelData)
                    {
                        ExlRow nextRows = ExlDataMgr.VIPLimit.GetRowByIndex(i+1);
                        int nextPointData = (int)nextRows.GetRowField(ExlField_VIPLimit.NeedPt);
                        float temp = ((float)(pointNow - pointData) / (nextPointData - pointData)) / 9;
                        slider.value = temp + (float)(level - 1) / 9;
                    }
                }

                // Level 0 forces an empty bar and level 10 a full one, checked on every row.
                if (level == 0)
                {
                    slider.value = 0;
                }
                else if (level == 10)
                {
                    slider.value = 1;
                }
            }
        }
        ShowButton();
        // Centers the player's level item 0.1 s later through Invoke by name.
        Invoke("ResetPosition", 0.1f);
    }

   

    /// <summary>
    /// Refreshes the labels and slider just like InitVIP, but creates no title, items or marks. The
    /// loop finds the levels already stored in vititemlist and re-initializes them.
    /// </summary>
    private void InitVIP2()
    {
        ShowCountDown();

        int level = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        ThisLevelLabel.text = "VIP " + level;
        ShowNestLogin(level);
        int pointNow = Singleton<Game>.Instance.ClientRoleInfo.vip_point;
        totalPoints.text = string.Format(ExlDataMgr.GetText(2614), GameCoinUtil.ToQianFenHaoString(pointNow));
        ThisPointLable.text = "(" + GameCoinUtil.ToQianFenHaoString(pointNow) + ")";
        if (Game.VIPMgr.GetifActive() == true)
        {
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);
        }
        else
        {
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        for (int i = 0; i <= ExlDataMgr.VIPLimit.GetRowCount(); ++i)
        {
            ExlRow rows = ExlDataMgr.VIPLimit.GetRowByIndex(i);
            if (rows != null)
            {
                int levelData = (int)rows.GetRowField(ExlField_VIPLimit.VIP);
                int pointData = (int)rows.GetRowField(ExlField_VIPLimit.NeedPt);
                maxPoint = pointData;
                if (vititemlist.ContainsKey(levelData))
                {
                    vititemlist[levelData].InitVIPItem(levelData, level);          //子项
                }
                
                if (levelData == 0)
                {
                }
                else if (levelData == 10)
                {

                }
                else
                {
                    if (level == levelData)
                    {
                        ExlRow nextRows = ExlDataMgr.VIPLimit.GetRowByIndex(i + 1);
                        int nextPointData = (int)nextRows.GetRowField(ExlField_VIPLimit.NeedPt);
                        float temp = ((float)(pointNow - pointData) / (nextPointData - pointData)) / 9;
                        slider.value = temp + (float)(level - 1) / 9;
                    }
                }

                if (level == 0)
                {
                    slider.value = 0;
                }
                else if (level == 10)
                {
                    slider.value = 1;
                }
            }
        }
        ShowButton();
        Invoke("ResetPosition", 0.1f);
    }

    /// <summary>
    /// Does nothing when the player's level has no item, as with level 0.
    /// </summary>
    private void ResetPosition()
    {
        int thisVIP = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        if (vititemlist.ContainsKey(thisVIP))
        {
            CenterOnChild.CenterOn(vititemlist[thisVIP].transform);
        }
    }

    /// <summary>
    /// The add-points button is disabled only when the points equal maxPoint exactly. Any other
    /// value, higher or lower, leaves it enabled.
    /// </summary>
    void ShowButton()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.vip_point == maxPoint)
        {
             AddPointBtn.isEnabled = false;
             AddPointBtnLabel.color = Color.gray;
        }
        else
        {
             AddPointBtn.isEnabled = true;
             AddPointBtnLabel.color = new Color(1, 1, 1, 1);
        }
    }

    void ShowCountDown()
    {
        countdown = Game.VIPMgr.CountDown;
        // A zero or negative countdown shows a time of 0, hides the effect and uses text 2601. A
        // positive countdown shows the whole seconds, shows the effect and uses text 2653.
        if (countdown <= 0)
        {
            Remaintime.text = DateTimeExtend.ToSmartTimeFormatString(0);
            VIPEffect.SetActive(false);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2601);
        }
        else
        {
            Remaintime.text = DateTimeExtend.ToSmartTimeFormatString((int)countdown);
            VIPEffect.SetActive(true);
            ActiveBtnLabel.text = ExlDataMgr.GetText(2653);

        }
    }

    void ShowNestLogin(int thislevel)    //今天登陆可得积分
    {
       
        // Defaults to "0" for a level with no VIPPt row.
        NextLogin.text = string.Format(ExlDataMgr.GetText(2614), "0");
        // Picks text 2615 when RoleData[115] equals 1, and text 2616 otherwise.
        if (Singleton<Game>.Instance.RoleData[115] == 1)
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2615), Singleton<Game>.Instance.RoleData[115]);
        }
        else
        {
            currentStreak.text = string.Format(ExlDataMgr.GetText(2616), Singleton<Game>.Instance.RoleData[115]);
        }

        // When several rows match the level, the last match sets the label.
        for (int i = 0; i <= ExlDataMgr.VIPPt.GetRowCount(); ++i)
        {
            ExlRow rows = ExlDataMgr.VIPPt.GetRowByIndex(i);
            if (rows != null)
            {
                if ((int)rows.GetRowField(ExlField_VIPPt.VIP)==thislevel)
                {
                    // Points equal BasePt + ExtraAdd × RoleData[115]. For example, 100 + 20 × 3
                    // gives 160.
                    string BasePoint = GameCoinUtil.ToQianFenHaoString((int)rows.GetRowField(ExlField_VIPPt.BasePt) + (int)rows.GetRowField(ExlField_VIPPt.ExtraAdd) * Singleton<Game>.Instance.RoleData[115]);
                    NextLogin.text = string.Format(ExlDataMgr.GetText(2614), BasePoint);
                }
            }
        }
    }

    /// <summary>
    /// Runs when UICenterOnChild finishes centering. It compares the newly centered level with the
    /// previous one to choose a slide direction.
    /// </summary>
    public void ShowDetaiel()
    {
        ThisLevel = CenterOnChild.centeredObject.GetComponent<VIPItem>().ThisLevel;
        // An OldLevel of 0 marks the first call, which shows the details in DetailUI1 with no
        // slide. Because OldLevel is then set equal, neither move below runs.
        if (OldLevel == 0)
        {
            OldLevel = ThisLevel;
            DetailUI1.ShowDetaiel(ThisLevel);
        }

        if(ThisLevel>OldLevel && OldLevel != 0)
        {
            MoveLeft(ThisLevel);
        }

        if (ThisLevel < OldLevel)
        {
            MoveRight(ThisLevel);
        }
        // Remembering the level here lets the next centering compare against it.
        OldLevel = ThisLevel;
    }

    /// <summary>
    /// A higher level slides content in from the right. The panel that gets the new level moves in
    /// with state 4, while the other moves out to the left with state 3.
    /// </summary>
    void MoveLeft(int level)
    {
        // When this test holds, DetailUI2 takes the new level. Otherwise DetailUI1 takes it and
        // DetailUI2 leaves.
        if(DetailUI2.DetailParent.transform.childCount >0 && (DetailUI2.transform.localPosition.x <320 || DetailUI2.transform.localPosition.x > -320))
        {
            DetailUI2.ShowDetaiel(level);    
            DetailUI2.Move(4);
            DetailUI1.Move(3);
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(3);
            DetailUI1.Move(4);
        }
        
    }

    /// <summary>
    /// The mirror of MoveLeft: the new panel enters from the left with state 1, and the old one
    /// exits to the right with state 2.
    /// </summary>
    void MoveRight(int level)
    {
        if (DetailUI2.DetailParent.transform.childCount > 0 && (DetailUI2.transform.localPosition.x < 320 || DetailUI2.transform.localPosition.x > -320))
        {
            DetailUI2.ShowDetaiel(level);
            DetailUI2.Move(1);
            DetailUI1.Move(2);
        }
        else
        {
            DetailUI1.ShowDetaiel(level);
            DetailUI2.Move(2);
            DetailUI1.Move(1);
        }
    }

    //----------------------------滑动按钮--------------------------------------------
    public void ClickLeft()
    {
        // If GetIndex finds nothing it returns -100, so neither -101 nor -99 is a key and the
        // click does nothing. The same holds at the first or last level.
        int index = GetIndex();
        if (vititemlist.ContainsKey(index - 1))
        {
            CenterOnChild.CenterOn(vititemlist[index - 1].transform);
        }
    }

    public void ClickRight()
    {
        int index = GetIndex();
        if (vititemlist.ContainsKey(index + 1))
        {
            CenterOnChild.CenterOn(vititemlist[index + 1].transform);
        }
    }

    /// <summary>
    /// Checks keys from 0 to childCount for the item that is currently centered.
    /// </summary>
    int GetIndex()
    {
        for (int i = 0; i <= ItemParent.transform.childCount; i++)
        {
            if (vititemlist.ContainsKey(i) && vititemlist[i].gameObject == CenterOnChild.centeredObject)
            {
                return i;
            }
        }
        return -100;
    }


    //-----------------------------获取规则-------------------------------------------
    public void PressIcon()
    {

        // Shows tip text 2654 at a fixed offset from this object. RelaseIcon closes it when the
        // press ends.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2654), gameObject, new Vector3(-250, 240, 0));
    }
    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }

    //----------------------------积分兑换点击--------------------------------------
    public void ClickGetPoint()              //点击积分兑换
    {
        // If the window cannot be opened, the method returns without initializing anything.
        GameObject commodityUIObj = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon");
        if (commodityUIObj == null)
        {
            return;
        }
        ItemCommon Item = commodityUIObj.GetComponent<ItemCommon>();
        // Mode 1 opens the shared item window for buying points. ClickActive opens the same window
        // with mode 2.
        Item.InitItemCommon(1);
    }

    public void ClickActive()                //点击开启
    {
        GameObject commodityUIObj = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon");
        if (commodityUIObj == null)
        {
            return;
        }
        ItemCommon Item = commodityUIObj.GetComponent<ItemCommon>();
        Item.InitItemCommon(2);
    }
}
