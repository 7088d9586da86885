/*
 * Header for building windows. Init stores the building, picks a background texture by building
 * type, writes the title as name, text and level, and can re-anchor a given panel's top and
 * bottom. While enabled it listens for main-city data so the title follows the building's current
 * level, and it adopts the fresh building entry. The close button closes the last panel opened
 * through WorldUIMain. CB points to the most recently awakened instance.
 */
using net_pb;
using UnityEngine;

public class CommonUITitle : MonoBehaviour
{   
    public  UILabel TitleLab;       // 名称
    public  GameObject ClostBtn;    // 关闭面板按钮对象
    private const float TitleHeight = -250f;
    private const float Offset = 15f;
    /// <summary>
    /// The building from Init, replaced by the matching city entry on each refresh. It is null
    /// before Init, so the refresh handlers return early.
    /// </summary>
    private S2CBuildingInfo info;
    public UISprite BuildSpr;
    public UITexture BuildingTex;
    public GameObject BottomBg;
    public GameObject bg;
    public GameObject topSpr;
    public GameObject bian1;
    public GameObject bian2;

    public static CommonUITitle CB;


    [HideInInspector]
    public int StrategyId = 0; 
    void Awake()
    {
        // Each Awake overwrites CB, and it is not cleared when the object is destroyed.
        CB = this;
    }
    void Start()
    {
        UIEventListener.Get(ClostBtn).onClick = go => WorldUIMain.Instance.CloseLastUIPanel();
    }
    void OnEnable()
    {
        // Refreshes at once, which does nothing before Init, then subscribes. OnDisable removes
        // both handlers, so keep the two lists matched.
        QueueTimeRefresh(QueueTimeType.QUEUE_BUILDING);
        RefreshBuildLevel();
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
        Singleton<Game>.Instance.MainCityDataEvt += RefreshBuildLevel;

    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
        Singleton<Game>.Instance.MainCityDataEvt -= RefreshBuildLevel;

    }
    void RefreshBuildLevel()
    {
        if (info == null)
        {
            return;
        }
        // Matches on building id. Without a match, the title and info stay as they were.
        foreach (S2CBuildingInfo item in  Game.CityMgr.MainCityInfo.building_info)
        {
            if (item.id == info.id)
            {
                ExlRow build_info = ExlDataMgr.Building.GetRowById(item.type);
                if (build_info != null)
                {
                    string UpgradeName = (string)build_info.GetRowField(ExlField_Building.Upgrade);
                    ExlData upData = ExlDataMgr.GetDataByName(UpgradeName);
                    int maxLevel = upData.GetRowCount();
                    int bulidingLevel = item.level;
                    info = item;
                    // This path uses text 2147 between name and level, while Init uses text
                    // 2000051.
                    TitleLab.text = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(item.type, ExlField_Building.BuildingName).ToString())
                                    +" "+ExlDataMgr.GetText(2147)
                                    +item.level;
                    break;
                }
            }
        }
        RefreshBuildOrRemoveBtnState();
    }
    void QueueTimeRefresh(QueueTimeType type)
    {
        if (info == null)
        {
            return;
        }
        
    }
   
   
    private void RefreshBuildOrRemoveBtnState()
    {
    }

    public void InitPowerUI()
    {
        // Reuses the header for a non-building panel: depth 115, building art and frame pieces
        // hidden, and title text 6108.
        GetComponent<UIPanel>().depth = 115;
        BuildingTex.gameObject.SetActive(false);
        topSpr.SetActive(false);
        bg.SetActive(false);
        bian2.SetActive(false);
        bian1.SetActive(false);
        TitleLab.text = ExlDataMgr.GetText(6108);
   }
    // 初始化标题
    public void Init(S2CBuildingInfo info, GameObject Gird = null, GameObject panelObj = null, int panelBottomType = -1, bool needDes = true)
    {
        // info must be non-null. Type 1 hides the bottom background, and every other type shows
        // it.
        this.info = info;
        ShowBuildIcon(info.type);       
        if(info.type == 1)
        {
            BottomBg.gameObject.SetActive(false); 
        }
        else
        {
            BottomBg.gameObject.SetActive(true);
        }
        BuildSpr.gameObject.SetActive(false);       
        // The title is written before the table lookup, so it is set even when the building row is
        // missing and the method returns early.
        TitleLab.text = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(info.type, ExlField_Building.BuildingName).ToString())
                                    + " " + ExlDataMgr.GetText(2000051)
                                    + info.level;

        ExlRow build_info = ExlDataMgr.Building.GetRowById(info.type);
        if (build_info == null)
        {
            return;
        }

        string UpgradeName = (string)build_info.GetRowField(ExlField_Building.Upgrade);
        ExlData upData = ExlDataMgr.GetDataByName(UpgradeName);
        int maxLevel = upData.GetRowCount();
        int bulidingLevel = info.level;

        int bulidingEffect = (int)build_info.GetRowField(ExlField_Building.Description);

        string TextureName = build_info.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture texture = GameAssetCache.LoadTexture(TextureName);
        int currentWidth = 146;
        int currentHeight = currentWidth * texture.height / texture.width;

        if (info.state != 1)
        {
            PBQueueTimeInfo pbQueTimeInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING, -1);
            if (pbQueTimeInfo != null && int.Parse(pbQueTimeInfo.args.values[3]) == info.id)
            {
            }
        }
        else
        {
            RefreshBuildOrRemoveBtnState();
        }

        // 0 资源类建筑 , 
        // 1 其他
        if (panelObj != null)
        {
            // Pins the panel's top 5 units below the top edge. The bottom offset is 200 for type 0
            // and 260 for type 1, and any other value keeps the existing offset. ResetAnchors then
            // UpdateAnchors apply the change immediately.
            panelObj.GetComponent<UIPanel>().topAnchor.relative = 0;
            panelObj.GetComponent<UIPanel>().topAnchor.absolute = -5;
            if (panelBottomType == 0)
            {
                panelObj.GetComponent<UIPanel>().bottomAnchor.absolute = 200;
            }
            else if (panelBottomType == 1)
            {
                panelObj.GetComponent<UIPanel>().bottomAnchor.absolute = 260;
            }

            panelObj.GetComponent<UIPanel>().ResetAnchors();
            panelObj.GetComponent<UIPanel>().UpdateAnchors();
        }
    }

    private void ShowBuildIcon(int type)
    {
        // Several types share a texture: 1 and 3, and 10 to 12. Types not listed keep the previous
        // texture.
        switch(type)
        {
            case 1://皇城
                BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/HMJD-beijingtu");
                break;
            case 2://募兵
                 BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/MT-beijingtu");
                break;
            case 3://军营
                 BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/HMJD-beijingtu");
                break;
            case 4://良营
                BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/LD-beijingtu");
                break;
            case 6://前哨站
                 BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/QH-beijingtu");
                break;
            case 7://仓库
                BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/CK-beijingtu");
                break;
            case 9://繁荣
                BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/FJ-beijingtu");
                break;
            case 10://黄金
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu");
                break;
            case 11://木材
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu");
                break;
            case 12://矿石
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu");
                break;
            case 31://战列舰
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-zhanliejian-beijingtu");
                break;
            case 32://巡洋舰
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-xunyangjian-beijingtu");
                break;
            case 33://驱逐舰
               BuildingTex.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-quzhujian-beijingtu"); 
                break;
        }
         
    }

    public void ChangeCloseName()
    {
        // Renaming lets lookups by name find this button.
        ClostBtn.name = "GuideCloseBtn";// 关闭面板按钮对象
    }

    // 升级
    private void OnUpgrade()
    {
        // Resets the shared count before the requirement UI opens, so the build panel's Init
        // starts from 0. Only buildings in state 1 open in upgrade mode.
        CityBUildingRequireItemMgr.RewardCount = 0;
        if (info.state == 1)
        {
            WorldUIMain.Instance.OpenBuildRequireUI(info,BuildingCreateOrUpgradeState.EUpgrade);
            
        }
    }

    // 拆除
    private void OnRemove()
    {
        if (info.state == 1)
        {
            GameObject uiObj = WorldUIMain.Instance.OpenUIWindow("Prefabs/CityUI/BuildingDeconstructUI", 0);
            // A window that fails to open leaves the building untouched.
            if (uiObj == null)
            {
                return;
            }

            uiObj.GetComponent<BuildingDeconstructUI>().Init(info);
        }
    }
    //无用函数
    public void InitStrategyId(bool isShowBtn = false ,int strategyid = 0)
    {
    }
}
