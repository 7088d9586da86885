/*
 * Shows a join-alliance tip whose button label depends on the flag passed to InitAllianceTipUI.
 * The button always destroys the tip, and when the flag is false it also opens the
 * recommended-alliances window. While enabled, the tip registers with the Android back-button
 * manager so the Back key closes it too.
 */
using UnityEngine;

public class AllianceJoinTipUI:MonoBehaviour
{
    public GameObject EffectObj;
    public UILabel JoinBtnLabel;

    private bool _isMainBtn;
    public static AllianceJoinTipUI Instance;
    void Awake()
    {
        // The static reference points to the most recently awakened tip.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public void InitAllianceTipUI(bool isMainBtn = false)
    {
        _isMainBtn = isMainBtn;
        if (isMainBtn)
        {
            JoinBtnLabel.text = ExlDataMgr.GetText(1072);
        }
        else
        {
            JoinBtnLabel.text = ExlDataMgr.GetText(1465);
        }        
    }

    public void OnClickJoinBtn()
    {
        if (_isMainBtn)
        {
            OnCloseBtn();
        }
        else
        {
            OnCloseBtn();
            WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceJoinRecommendUI", false);
        }
        
    }

    public void TweenPosFinish()
    {
        
    }


    public void OnCloseBtn()
    {
        // Destroying an active object triggers OnDisable, which pops the back-button entry pushed
        // in OnEnable.
        Destroy(this.gameObject);
    }
    //Android手机返回键设置
    void OnEnable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(this.gameObject, () => OnCloseBtn());
        }
    }


    void OnDisable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

}
