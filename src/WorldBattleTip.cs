/*
 * Shows one battle result notice that slides in from x 300 to x 0 at a fixed height, waits for a
 * countdown, then slides back out and hides itself. InitBattleTip sets the text, sprites, colour
 * and countdown, then starts the entry tween. When that tween ends, StartOver starts the countdown
 * checked in Update and checks the new player guide. Finish runs the exit tween, whose end
 * callback FinishOver clears the guide finger, deactivates the object and triggers guide checks.
 * One TweenPosition is reused for both slides, and each end callback removes itself before the
 * next slide is set up.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class WorldBattleTip : MonoBehaviour
{
    Color WinColor = new Color(225f / 255f, 200f / 255f, 132f / 255f, 1f);
    Color LoseColor = new Color(204f / 255f, 177f / 255f, 177f / 255f, 1f);

    public UILabel Num;
    public UILabel ResultLabel;
    public GameObject Icon;
    public float Height;
    public UISprite TiaoBg;
    public UISprite KuangBg;
    public GameObject GuideFinger;
    private TweenPosition TP;

    

    /// <summary>
    /// Checked by Update; set by StartOver and cleared by Finish, so the countdown runs only while
    /// the tip rests on screen.
    /// </summary>
    private bool StartCountDown;
    private float CountDown;
    private int FightID;
    /// <summary>
    /// Set by Finish so that ClickOther does nothing on a tip that is already leaving.
    /// </summary>
    private bool IsFinishing;
    private int FormationId;
    private bool Clicked;

    private List<EventDelegate> tweenEvtList;
    bool ShowFinger;

    


	// Use this for initialization
	void Awake ()
    {
        // The tween must be on the same GameObject; both slides depend on it.
        TP = gameObject.GetComponent<TweenPosition>();
        Clicked = false;
	}
    private void OnEnable()
    {
        // Reset on every enable, so a reused tip can be clicked again and starts without the
        // finger.
        Clicked = false;
        ShowFinger = false;
        GuideFinger.SetActive(ShowFinger);
    }
    /// <summary>
    /// 初始化战报处理的对应条目
    /// </summary>
    /// <param name="id"></param>
    /// <param name="formationid"></param>
    /// <param name="height"></param>
    /// <param name="result"></param>
    public void InitBattleTip(int id, int formationid, float height, int result)
    {
        FormationId = formationid;
        // Only 1 counts as a win; any other value shows the loss look and plays the battle sound.
        if (result == 1)
        {
            ResultLabel.text = ExlDataMgr.GetText((int)TextForMatType.HomeLand_Faction_HomeLand_Win_1);
            TiaoBg.spriteName = "ZDTS-di_01_huang";
            KuangBg.spriteName = "ZDTS-di_02_huang";
            ResultLabel.color =WinColor;
        }
        else
        {
            ResultLabel.text = ExlDataMgr.GetText((int)TextForMatType.HomeLand_Faction_HomeLand_Loss_1);
            TiaoBg.spriteName = "ZDTS-di_01";
            KuangBg.spriteName = "ZDTS-di_02";
            ResultLabel.color = LoseColor;
            AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/TanChuang/Ms_TC_ZhanDou");
            if (clip != null)
            {
                BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
            }
        }
        // An id of 0 or less shows the formation number and raises the icon by 8 units.
        if(id<=0)//临时战报的序号为0
        {
            Num.text = formationid + ExlDataMgr.GetText((int)TextForMatType.ID_hao);
            Icon.transform.localPosition = new Vector3(0, 8, 0);
        }
        else
        {
            Num.text = string.Empty;
            Icon.transform.localPosition = Vector3.zero;
        }
        IsFinishing = false;
        CountDown = 2.8f;
        int dockLvl = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // At a CVBase level up to the CloseVideo value, the 2.8 second wait is replaced by the
        // NotClickClose value.
        if (dockLvl <= (int)WarReportEnum.CloseVideo)
        {
            CountDown = (int)WarReportEnum.NotClickClose;
        }
        StartCountDown = false;
        Height = height;
        // Starts off screen at x 300 so the entry tween has no jump.
        gameObject.transform.localPosition = new Vector3(300, height, 0);
        FightID = id;
        StartPlay();
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    void StartPlay()
    {
        // A new list is made for each slide, so the later RemoveOnFinished removes the same
        // delegate that was added.
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(StartOver));
        TP.from = new Vector3(300, Height, 0);
        TP.to = new Vector3(0, Height, 0);
        TP.SetOnFinished(tweenEvtList[0]);
        TP.ResetToBeginning();
        TP.PlayForward();
    }
    /// <summary>
    /// 第一次播放动画完成
    /// </summary>
    void StartOver()
    {
        TP.RemoveOnFinished(tweenEvtList[0]);
        StartCountDown = true;
        JudgeGuide();
    }
    /// <summary>
    /// 判断是否应该新手引导
    /// </summary>
    void JudgeGuide()
    {
        // Guide steps start only when the guide type flag is false and the formation has a plane
        // on its carrier.
        if (UIGuideMgr.gettype()==false && Game.CVMgr.HavePlaneOnAC(FormationId))
        {
            Game.FreshmanGuideMgr.JodgeBattle(GuideTouchTypeEnum.BattleTip);
        }
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.GuideForGotoSeeBattle)
            {
                ShowFinger = true;
                GuideFinger.SetActive(ShowFinger);
                if (UIGuideMgr.Instance != null)
                    UIGuideMgr.Instance.settype(ShowFinger);
            }
        }
    }
    /// <summary>
    /// 引导结束
    /// </summary>
    void GuideOver()
    {
        if (ShowFinger)
        {
            ShowFinger = false;
            GuideFinger.SetActive(ShowFinger);
            UIGuideMgr.Instance.GuideForGotoSeeBattle = false;
            if (UIGuideMgr.Instance != null)
                UIGuideMgr.Instance.settype(false);
            Game.FreshmanGuideMgr.EndGuide((int)FreshmanGuideEnum.GotoSeeBattle);    
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (StartCountDown)
        {
            // Finish clears StartCountDown, so it is called once when the time falls below zero.
            CountDown -= RealTime.deltaTime;
            if (CountDown < 0.0f)
            {
                Finish();
            }
        }
    }
    /// <summary>
    /// 被点击
    /// </summary>
    public void ClickOther()
    {
        if (IsFinishing)
            return;
        // Finishes every active tip whose tween has stopped, this one included; tips still sliding
        // in are left alone.
        foreach (WorldBattleTip tip in WorldUIMain.Instance.BattleTips)
        {
            if (tip.gameObject.activeSelf && !tip.gameObject.GetComponent<TweenPosition>().enabled)//表示动画结束
            {
                tip.Finish();
            }
        }
    }

    /// <summary>
    /// 被点击，播放回去的动画
    /// </summary>
    public void Finish()
    {
        tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(FinishOver));
        IsFinishing = true;
        StartCountDown = false;
        TP.from = new Vector3(0, Height, 0);
        TP.to = new Vector3(300, Height, 0);
        TP.SetOnFinished(tweenEvtList[0]);
        TP.ResetToBeginning();
        TP.PlayForward();
    }

    /// <summary>
    /// 最后一个动画结束
    /// </summary>
    void FinishOver()
    {        
        // Clears the guide finger before the object is deactivated.
        GuideOver();
        TP.RemoveOnFinished(tweenEvtList[0]);
        this.gameObject.SetActive(false);

        // UIGuideMgr.Instance is checked here, as in the next condition.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == (int)FreshmanGuideEnum.DockBaseLvlUpOpen)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
        }
        if (UIGuideMgr.Instance != null && Game.CityMgr.BuildLevel(BuildingType.Dock) == 1)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
        }
    }
    /// <summary>
    /// 点击前往查看
    /// </summary>
    public void ClickGoToSee()
    {
        // Only the first click after each enable sends the request to show the fight.
        if (Clicked)
            return;
        Clicked = true;
        GuideOver();
        GameSendMsg.C2SShowFight(FightID);
    }

}
