/*
 * Drives the button that opens the pirate-search window and its hint visuals. Awake reads two
 * timings and a level threshold from config row 100. OnEnable and every MainCityDataEvt rerun
 * SetFingerAndGuideEffect, which arms a blinking finger while the CVBase building is below that
 * level, and Update then toggles the finger on a timed cycle. JudgeIfShowBtn decides visibility,
 * and a click opens PirateFindUI and switches all hints off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PirateFindBtn : MonoBehaviour
{
    public GameObject Finger;
    public GameObject Effect;
    bool Unlocked = false;

    float CountDown;
    float AllTime;
    float ShowTime;

    int ShowLv;

    bool StartCountDown;
    bool IfShowFinger;

    PirateFindBtn Instance;
    void Awake()
    {
        Instance = this;
        AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
    }
    void Start()
    {

    }
    void Destroy()
    {

    }

    void OnEnable()
    {
        SetFingerAndGuideEffect();
        Singleton<Game>.Instance.MainCityDataEvt += SetFingerAndGuideEffect;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= SetFingerAndGuideEffect;
    }

    void SetFingerAndGuideEffect()
    {
        Finger.SetActive(false);
        Effect.SetActive(false);

        // While the guide is in its exit state both hints stay hidden and no countdown runs.
        if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }

        int BaseSoliderLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (BaseSoliderLv < ShowLv)
        {
            StartCountDown = true;
            Finger.SetActive(true);
            CountDown = ShowTime;
        }
        else
        {
            StartCountDown = false;
            return;
        }

        // The effect is decided only when the finger is armed; at or above ShowLv the method has
        // already returned with both hidden.
        Effect.SetActive(AjustQuest.SetEffect());
    }
    void Update()
    {
        if (StartCountDown)
        {
            // Phases alternate each time CountDown drops below zero: a true phase lasts ShowTime
            // and a false phase AllTime - ShowTime, so with AllTime 10 and ShowTime 3 the finger
            // is on for 3 seconds and off for 7.
            CountDown -= RealTime.deltaTime;
            if (CountDown < 0)
            {
                IfShowFinger = !IfShowFinger;
                if (IfShowFinger)
                {
                    CountDown = ShowTime;
                }
                else
                {
                    CountDown = AllTime - ShowTime;
                }
                // The countdown keeps cycling when this guide check fails; only the visible toggle
                // is skipped.
                if (UIGuideMgr.Instance != null && !UIGuideMgr.Instance.ISGuideforExit())
                {
                    Finger.SetActive(IfShowFinger);
                }
            }
        }
    }

    public void HideFingerAndEffect()
    {
        StartCountDown = false;
        Finger.SetActive(false);
        Effect.SetActive(false);
    }

    public void JudgeIfShowBtn()
    {
        // Unlocked latches: once either the quest condition or the CVBase level from config row
        // 109 is met, it is not cleared again, so later calls keep the button shown.
        if (!Unlocked)
        {
            if (Game.QuestMgr.IfUnlockFindPirateBtn())
            {
                Unlocked = true;
            }
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg4(109).ToString()))
            {
                Unlocked = true;
            }
        }

        gameObject.SetActive(Unlocked);
    }
    public void SetPirateBtnFalse()
    {
        gameObject.SetActive(false);
    }

    public void ClickFindPirate()
    {
        GameObject _uiObj = WorldUIMain.Instance.OpenWindows("Prefabs/Pirate/PirateFindUI", false);
        PirateFindUI Findui = _uiObj.GetComponent<PirateFindUI>();
        Findui.InitPirateFindUI();

        HideFingerAndEffect();
    }
}
