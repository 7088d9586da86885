/*
 * Queues aircraft-carrier level-ups and shows them one at a time in a popup that displays the stat
 * gains from the old state to the new one. OpenHeroLevelBox adds a before/after pair to two static
 * lists, each skipping a produceId it already holds. ShowHeroLevelBox opens the popup only when
 * the CVBase level, scene, open windows and guide state all allow it. It fills the popup from the
 * head pair and then removes that pair. Closing the popup calls ShowHeroLevelBox again, so the
 * next queued pair can show.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class HeroLevelUpBox : MonoBehaviour {
    public UILabel HeroSkillPoint;
    public GameObject SkillEffect;
    public UITexture HeroImg;
    public UILabel CVTitle;
    public UILabel Attack;
    public UILabel Health;
    public UILabel Defend;
    public UILabel Load;
    public GameObject LightEffect;

    /// <summary>
    /// Popup currently shown. Unity's overloaded == makes a destroyed popup compare equal to null,
    /// so the next one can open after it closes.
    /// </summary>
    static private GameObject LevelUpObj;

    /// <summary>
    /// Ids of the carrier whose popup is shown, kept static because they are set before the popup
    /// instance exists.
    /// </summary>
    static int curCVProduceId = 0;
    static int curCVInfoId = 0;

    /// <summary>
    /// NGUI colour tags. Text after one takes that colour until the matching [-].
    /// </summary>
    string Blue = "[CEE9FF]";
    string Yello = "[FD9530]";
    
    /// <summary>
    /// Parallel queues matched by position: the element at index 0 in each list is the before and
    /// after state of the same level-up.
    /// </summary>
    static List<S2CAirCraftCarrier> Oldinfo = new List<S2CAirCraftCarrier>();
    static List<S2CAirCraftCarrier> Newinfo = new List<S2CAirCraftCarrier>();

    /// <summary>
    /// Keeps the light effect hidden until the ShowWindowEffect event turns it on.
    /// </summary>
    void Awake() 
    {
        ShowEffect(false);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ShowWindowEffect += new Game.OnC2CShowWindowEffect(ShowEffect);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ShowWindowEffect -= new Game.OnC2CShowWindowEffect(ShowEffect);
    }

    void ShowEffect(bool ifshow)
    {
        if (LightEffect != null)
        {
            LightEffect.SetActive(ifshow);
        }
    }

    /// <summary>
    /// On destroy, tells the world UI to re-check its go-home guide for a closed carrier level-up
    /// popup.
    /// </summary>
    void OnDestroy() 
    {
        WorldUIMain.Instance.JudgeGohomeGuideWhenACLvUPClose();
    }

    /// <summary>
    /// Plays the level-up sound once when the popup starts.
    /// </summary>
    void Start()
    {
        AudioClip temp = Resources.Load("Musics/gnmusic/zcshengji") as AudioClip;
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(temp);
    }

    /// <summary>
    /// Reads the head entries of both queues, so it must run before ShowHeroLevelBox removes them.
    /// </summary>
    void InitCVLevelUpBox()
    {
        
        HeroImg.mainTexture = GameAssetCache.LoadTexture(ExlField_CVData.GetBodyRes(Newinfo[0].infoId));
        HeroImg.MakePixelPerfect();

        // Each label shows new minus old. If the table gives 5 skill points at the old level and 8
        // at the new one, this reads "+3".
        HeroSkillPoint.text = "+" + (ExlField_CVLevel.GetSkillPoint(Newinfo[0].level, ExlField_CVData.GetQuality(Newinfo[0].infoId)) - ExlField_CVLevel.GetSkillPoint(Oldinfo[0].level, ExlField_CVData.GetQuality(Oldinfo[0].infoId)));
        
        // The name comes from curCVInfoId, which ShowHeroLevelBox set from the same head entry
        // before calling this method.
        CVTitle.text = Blue + ExlField_CVData.GetName(curCVInfoId) + "[-] " + Yello + ExlDataMgr.GetText((int)ExlData_Stage.Stage_ID.ETAC_CV_Base_level_Info) + Newinfo[0].level + "[-] ";
        Attack.text = "+" + (ExlField_CVData.GetCommandRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetCommandRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Health.text = "+" + (ExlField_CVData.GetHpRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetHpRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Defend.text = "+" + (ExlField_CVData.GetDefRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetDefRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Load.text = "+" + (ExlField_CVData.GetLoadRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetLoadRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
    }


    /// <summary>
    /// Closes the popup and, if PopupControlMgr allows it, opens the skill panel for the carrier
    /// that just levelled up.
    /// </summary>
    public void ClickSkillPointBtn() 
    {
        WorldUIMain.Instance.CloseWindows();
        ShowEffect(false);
        if (Game.PopupControlMgr.IsGoOn())
        {
            GameObject temp = WorldUIMain.Instance.OpenWindows("Prefabs/Base/CVSkillPanel");
            temp.GetComponent<CVSkillPanel>().InitCVSkillTree(curCVProduceId, curCVInfoId);
        }
    }

    public void ClickCloseHeroBox()
    {
        WorldUIMain.Instance.CloseWindows();
        ShowEffect(false);

        Singleton<Game>.Instance.IsOpenByLevelUp = false;

        // Tries to show the next queued level-up now that this popup is closing.
        ShowHeroLevelBox();
    }

    /// <summary>
    /// Queues a level-up pair. With isShowNow false the pair waits for a later ShowHeroLevelBox
    /// call.
    /// </summary>
    public static void OpenHeroLevelBox(S2CAirCraftCarrier oldinfo,S2CAirCraftCarrier newinfo,bool isShowNow = true)
	{
        GameDebug.Log("增加一个升级了","MyDebug=");

        // Each list is checked separately, so a produceId already queued is not added again.
        if(!checkOldListIsHave(oldinfo.produceId))
        {
            Oldinfo.Add(oldinfo);
        }
        
        if(!checkNewListIsHave(newinfo.produceId))
        {
            Newinfo.Add(newinfo);
        }
        
        if (isShowNow)
        {
            ShowHeroLevelBox();
        }
	}
    
    public static void ShowHeroLevelBox()
    {
        // No popup while the CVBase building is below HeroShowLevel, outside the city scene, while
        // a panel or any window is open, or while the guide checks block it.
        int buildLvel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (buildLvel < (int)HeroConst.HeroShowLevel)
        {
            return;
        }
        if (!Singleton<Game>.Instance.IsCityScene)
        {
            return;
        }

        if (WorldUIMain.Instance.getPanelOpen() == true)
        {
            return;
        }

        if (WorldUIMain.Instance.GetWindowCount() > 0)
        {
            return;
        }
        
        bool newOldListIsSame = UIGuideMgr.gettype();

        if (newOldListIsSame == true)
            return;
        if (UIGuideMgr.Instance!=null && UIGuideMgr.Instance.isShowMM)
            return;
        //不在世界地图的时候,而且也不是正在打飞机的时候
        if (!WorldUIMain.Instance.isInWorld && AirEffect.Instance == null)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Fix);
        }
        // The freshman-guide judge above runs even when nothing is queued. Only the popup itself
        // needs both queues to be non-empty.
        if (Oldinfo.Count == 0 || Newinfo.Count == 0)
        {
            return;
        }
        // Ids are stored first, then the popup opens and is filled, and only then are the head
        // entries removed, because InitCVLevelUpBox reads them.
        if (LevelUpObj == null)
        {
            GameDebug.Log("航母升级弹窗哦！","MyDebug=");
            Game.CVUped = true;
            curCVProduceId = Newinfo[0].produceId;
            curCVInfoId = Newinfo[0].infoId;
            LevelUpObj = WorldUIMain.Instance.OpenWindows("Prefabs/Hero/HeroLevelUpBox");
            LevelUpObj.GetComponent<HeroLevelUpBox>().InitCVLevelUpBox();       
            Oldinfo.Remove(Oldinfo[0]);
            Newinfo.Remove(Newinfo[0]);
        }
    }

    /// <summary>
    /// Linear search of the old-state queue by produceId. checkNewListIsHave does the same for the
    /// new-state queue.
    /// </summary>
    static bool checkOldListIsHave(int produceId)
    {
        for(int i=0;i<Oldinfo.Count;i++)
        {
            if(Oldinfo[i].produceId == produceId)
            {
                return true;
            }
        }
        return false;
    }

    static bool checkNewListIsHave(int produceId) 
    {
        for (int i = 0; i < Newinfo.Count; i++)
        {
            if (Newinfo[i].produceId == produceId)
            {
                return true;
            }
        }
        return false;
    }
}
