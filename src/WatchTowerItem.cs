/*
 * Shows one row of the watch-tower list, built either from a server watch record or from a local
 * pirate attack. Init turns the record into a numeric type and picks the icon sprite. It also
 * chooses red or green styling through _changeColor and SetChangeColor. It builds the description,
 * naming the sender only when the tower level is 6 or more. Update runs every frame. It re-fetches
 * the latest copy of the watch record from the march list manager and refreshes the countdown text
 * and progress bar. An expired pirate row makes the parent WatchTowerMain rebuild the list.
 * Clicking the row opens a level-difference panel, which the row destroys when it is disabled.
 */
using UnityEngine;
using net_pb;

public class WatchTowerItem : MonoBehaviour
{
    private const string GONGJI = "SJ-gongji";
    private const string GONGJIk = "FJ-hongsejiao_01";

    private const string LMJI = "SJ-lianmengjijie";

    private const string ZHENCHA = "SJ-zhencha";
    private const string ZHENCHAk = "FJ-hongsejiao_01";
    private const string YUANZHU = "SJ-ziyuanzhiyuan";
    private const string YUANZHUk = "FJ-lansejiao_01";
    private const string ZJYUANZHU = "SJ-yuanjunzhiyuan";
    private const string ZJANZHUk = "FJ-lansejiao_01";
    private const string ZHUIZONG = "SJ-zhuizong";
    private const string ZHUIZONGk = "FJ-lansejiao_01";
    private const string RedGongji = "TY-hongsebeigongjitishidi";
    private const string GreenYuanzhu = "TY-lvseyuanzhutishidi";

    public UITexture Tx;
    public UILabel Des;
    public UILabel Times;
    public UIProgressBar bar;

    public UISprite _changeBgColor;
    public UISprite _jianTou;
    public UISprite _radarIconUp;
    public UISprite _radarIconDown;

    /// <summary>
    /// Description built by Init; it is written to Des and, through Des.text, passed to the panel
    /// opened on click.
    /// </summary>
    public string _OnlyPlayName;

    private GameObject go;
    private WatchTowerDetail detail;
    string _MonoInfo;
    public UISprite ldIcons;
    public UISprite ldBGK;
    public bool isCome_Pirate;

    /// <summary>
    /// 1 selects the red styling and 2 the green; the type switch in Init sets it, and
    /// SetChangeColor applies it.
    /// </summary>
    private int _changeColor = 1;

    /// <summary>
    /// Exactly one of watch and pirate is set, depending on which Init ran; Update and OnClick
    /// branch on which one is non-null.
    /// </summary>
    S2CWatchInfo watch;

    private PirateAnimationData pirate;

    private int level = -1;
    /// <summary>
    /// Row kind: 1 to 4 come from the hint's target intent, 5 marks a track record, and pirate rows
    /// always use 1. It stays -1 until Init runs.
    /// </summary>
    private int type = -1;


    double time;
    double totalTime;

    float SvTime = 0;


    /// <summary>
    /// Panel opened by the last click; only the most recent one is held, and OnDisable destroys it.
    /// </summary>
    private GameObject ThisObject;

    public void OnEnable()
    {
    }
    public void Init(WatchTowerMain main, S2CWatchInfo watch)
    {
        this.watch = watch;
        // The tower level decides, with a threshold of 6, whether the owner's name and the timer
        // are shown.
        level = level = Game.CityMgr.GetWatchTowerLevel();
        // watch.type 1 (hint) takes its type from the intent, and 2 (track) becomes 5. Any other
        // value leaves type unchanged, so neither the switch nor the track branch runs.
        if (watch.type == 1)
        {
            this.type = watch.hint.target.intent;
        }
        else if (watch.type == 2)
        {
            this.type = 5;
        }
        string mesage = string.Empty;
        switch (type)
        {
            case 1:                              // 1,攻击

                ldIcons.spriteName = GONGJI;
                _changeColor = 1;
                // For an integer level, the else-if condition is the same as a plain else. Below 6
                // the generic text 4304 is used; from 6 up, text 4305 is formatted with the march
                // owner. The same pattern repeats in each case.
                if (level < 6)
                {
                   _OnlyPlayName = ExlDataMgr.GetText(4304);
                }
                else if (level>5)
                {
                   _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), watch.hint.march.owner);
                }
                break;
            case 2:                              // 2,运输
                _changeColor = 2;
                ldIcons.spriteName = YUANZHU;
                if (level < 6)
                {
                    _OnlyPlayName = ExlDataMgr.GetText(4308);
                }
                else if (level > 5)
                {
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4309), watch.hint.march.owner);
                }
                break;
            case 3:                              // 3,侦察
                _changeColor = 1;
                ldIcons.spriteName = ZHENCHA;
                if (level < 6)
                {
                    _OnlyPlayName = ExlDataMgr.GetText(4302);
                }
                else if (level > 5)
                {
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4303), watch.hint.march.owner);
                }
                break;
            case 4:                              // 4,增援
                _changeColor = 2;
                ldIcons.spriteName = ZJYUANZHU;
                if (level < 6)
                {
                    _OnlyPlayName = ExlDataMgr.GetText(4306);
                }
                else if (level > 5)
                {
                    _OnlyPlayName = string.Format(ExlDataMgr.GetText(4307), watch.hint.march.owner);
                }
                break;
        }

        if (type==5)
        {
            _changeColor = 1;
            ldIcons.spriteName = ZHUIZONG;
           
                // With no alliance tag, the text is entry 4310 followed by the name. Otherwise it
                // is entry 2201, then the tag in parentheses, then the name, e.g. tag "AB" and
                // name "X" give "<2201>(AB)X".
                if (watch.track.allianceTag.Length == 0)
                    _OnlyPlayName = ExlDataMgr.GetText(4310) + watch.track.name;
                else
                    _OnlyPlayName = ExlDataMgr.GetText(2201) + "(" + watch.track.allianceTag + ")" + watch.track.name;
        }
        string titleText = WatchTowerMain.GetTitleText(type);
        mesage=_OnlyPlayName;
       // Must run after the switch, because it reads the _changeColor chosen there.
       SetChangeColor();
        Des.text = _OnlyPlayName;
        Tx.mainTexture = Resources.Load("Textures/CommonIcons/Scouted") as Texture;
        level = Game.CityMgr.GetWatchTowerLevel();
        // Below level 6, non-track rows hide the timer and bar. Track rows always show them,
        // because Update refreshes track timers regardless of level.
        if (type!=5)
        {
                if (level<6)
                {
                    Times.gameObject.SetActive(false);
                    bar.gameObject.SetActive(false);
                }
        }
        else
        {
                Times.gameObject.SetActive(true);
                bar.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The pirate name id is PVE level plus num times 21; for example, level 3 with num 2 looks up
    /// name 45.
    /// </summary>
    public void Init(WatchTowerMain main, PirateAnimationData pirate)
    {
        this.pirate = pirate;
        level = level = Game.CityMgr.GetWatchTowerLevel();
        this.type = 1;
        string mesage = string.Empty;
        ldIcons.spriteName = GONGJI;
        _changeColor = 1;
        if (level < 6)
        {
            _OnlyPlayName = ExlDataMgr.GetText(4304);
        }
        else if (level > 5)
        {
            _OnlyPlayName = string.Format(ExlDataMgr.GetText(4305), ExlField_PirateData.GetPirateNameByID(pirate.PVEInfo.level + pirate.PVEInfo.num * 21));
        }

        string titleText = WatchTowerMain.GetTitleText(type);
        mesage = _OnlyPlayName;
        SetChangeColor();
        Des.text = _OnlyPlayName;
        Tx.mainTexture = Resources.Load("Textures/CommonIcons/Scouted") as Texture;

       
        // Type is always 1 here, so only the level-6 test matters for hiding the timer and bar.
        level = Game.CityMgr.GetWatchTowerLevel();
        if (type != 5)
        {
            if (level < 6)
            {
                Times.gameObject.SetActive(false);
                bar.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        double currTime = 0;
        double targetTime = 0;

        // For pirate rows, currTime is the countdown value and the bar fills as it shrinks. For
        // example, a span of 300 with 120 left gives progress 0.6 and shows 120.
        if (watch == null && pirate != null)
        {
            currTime = pirate.GetCountDown();
            targetTime = pirate.PVEInfo.endTime - pirate.PVEInfo.startTime;
            // RemoveWatchTowerItem(null) skips its removal loop and rebuilds the whole list
            // through InitInifo, which destroys this row along with the others.
            if (currTime < 0)
            {
                this.GetComponentInParent<WatchTowerMain>().RemoveWatchTowerItem(null);

            }
            if (currTime < targetTime)
            {
                float progress = (float)((targetTime - currTime) / targetTime);
                if (bar != null)
                {
                    bar.value = progress;
                }
                float tn = (float)currTime;
                Times.text = ((int)tn).ToSmartTimeFormatString();
            }
            // Pirate rows stop here; everything below reads the watch record.
            return;

        }

        // A record with neither hint nor track carries no times, so nothing is refreshed.
        if (watch.hint == null && watch.track == null)
        {
            return;
        }
        // Swapping in the manager's latest record keeps the times moving. If the lookup returns
        // null, the last held record is reused.
        S2CWatchInfo temp = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(watch.id, watch.type);
        if (temp != null)
        {
            watch = temp;
        }

        // Hint rows use the march's elapsed and target times; track rows use time and totalTime.
        if (watch.type == 1)
        {
            currTime = watch.hint.march.currTime;
            targetTime = watch.hint.march.targetTime;
        }
        else
        {
            currTime = watch.track.time;
            targetTime = watch.track.totalTime;
        }
 
        // Non-track rows refresh only at level 6 and above, matching Init, which hides their timer
        // below 6.
        if (type!=5)
        {
            if (level >= 6)
            {
                if (currTime < targetTime)
                {
                    // Bar shows elapsed over total and the label shows the remainder; for example,
                    // 30 of 120 gives 0.25 and 90. Once currTime reaches targetTime the branch is
                    // skipped, so the last values stay on screen.
                    float progress = (float)(currTime / targetTime);
                    if (bar != null)
                    {
                        bar.value = progress;
                    }
                    float tn = (float)(targetTime - currTime);
                    Times.text = ((int)tn).ToSmartTimeFormatString();                        
                }
            }
        }
        else
        {
            if (currTime < targetTime)
            {
                float progress = (float)(currTime / targetTime);
                if (bar != null)
                {
                    bar.value = progress;
                }
                float tn = (float)(targetTime - currTime);
                Times.text = ((int)tn).ToSmartTimeFormatString();
            }
        }
                
    }

    /// <summary>
    /// Value 1 gives warm text, a red arrow, red radar icons and the RedGongji background. Any
    /// other value gives the green set with the GreenYuanzhu background.
    /// </summary>
    private void SetChangeColor()
    {
        if (_changeColor == 1)
        {
            Des.color = new Color(255f / 255f, 227f / 255f, 194f / 255f);
            _changeBgColor.spriteName = RedGongji;
            _jianTou.color = new Color(255f / 255f, 6f / 255f, 6f / 255f);
            _radarIconUp.color = new Color(255f / 255f, 6f / 255f, 6f / 255f);
            _radarIconDown.color = new Color(255f / 255f, 6f / 255f, 6f / 255f);
        }
        else
        {
            Des.color = new Color(223f / 255f, 255f / 255f, 194f / 255f);
            _jianTou.color = new Color(6f / 255f, 255f / 255f, 18f / 255f);
            _changeBgColor.spriteName = GreenYuanzhu;
            _radarIconUp.color = new Color(6f / 255f, 255f / 255f, 18f / 255f);
            _radarIconDown.color = new Color(6f / 255f, 255f / 255f, 18f / 255f);
        }
    }

    //  设置点击列表内容的 时候， 弹出执行搜寻的 等级 差值  Widow
    void OnClick()
    {
   
        // Each click opens a new panel and overwrites ThisObject, so only the newest panel is
        // destroyed with the row.
        ThisObject =  WorldUIMain.Instance.OpenUIWindow("Prefabs/Radar/RadarLevelDiffPanel", 0);
        RadarLevelDiffPanel _RadarLevelDiffPanelInit = ThisObject.GetComponent<RadarLevelDiffPanel>();
        // Only the field that Init set is non-null, so exactly one of these calls runs for a row
        // that has been initialised.
        if (watch !=null)
        {
            _RadarLevelDiffPanelInit.RadarLevelDiffPanelInit(watch, type, Des.text);
        }
        if (pirate != null)
        {
            _RadarLevelDiffPanelInit.RadarLevelDiffPanelInit(pirate, type, Des.text);
        }
    }



    /// <summary>
    /// Disabling the row destroys the panel it opened, so the panel cannot outlive the list entry.
    /// </summary>
    void OnDisable()
    {
        if (ThisObject !=null)
        {
            DestroyImmediate(ThisObject);
            ThisObject = null;
        }
    }
    /// <summary>
    /// Only drops the reference; the panel itself is not destroyed here.
    /// </summary>
    void OnDestroy()
    {

        if (ThisObject != null )
        {
            ThisObject = null;
        }
    }
}

/// <summary>
/// Row key: the server record id and watch type for watch rows, or the pirate list index with type
/// 1 for pirate rows.
/// </summary>
public class WatchTowerKey
{
    public long id;
    public int type;
}

/// <summary>
/// Pairs the row component with its game object so WatchTowerMain can reach either when it finds
/// the key.
/// </summary>
public class WatchTowerItemAndObj
{
    public WatchTowerItem WatchTowerItem;
    public GameObject Obj;
}
