/*
 * Fills a quest detail panel from an EmpireQuest and its config row. It sets the type icon, the
 * quest icon, the title, the description and the progress bar, then stacks one reward row per
 * configured reward under anchor. While the panel is enabled it listens to the game's
 * quest-progress event and re-runs SetProgress when the event's type equals the cached QuestType.
 * Init must run before any such event, because SetProgress reads mQuest and the args that Init
 * caches. Collecting sends a deliver message for the quest, shows a 5-second loading indicator and
 * closes the window.
 */
using UnityEngine;

public class QuestDetailMgr : MonoBehaviour 
{

    public GameObject anchor;
    public GameObject collectBtn;
    public UILabel collectBtnLabel;

    public UILabel titleLabel;
    public UILabel detailLabel;
    public UITexture TypeIcon;
    public UITexture Icon;
    /// <summary>
    /// Set by Init and read by SetProgress to check whether the quest is already Finished.
    /// </summary>
    private EmpireQuest mQuest;
    /// <summary>
    /// Y offset for the next reward row. It starts at -30 and drops by 50 per row, and Init does
    /// not reset it.
    /// </summary>
    private int height = -30;
    private bool ShowBg = false;
    

    public UISlider ProgressSlider;
    public UISprite ProgressSliderForeground;
    public UILabel ProgressLabel;
    Color Yellow = new Color(1.0f * 255.0f / 255.0f, 0.6392157f * 255.0f/255.0f, 0 / 255.0f,  255.0f/255.0f);

    /// <summary>
    /// Quest type and its three arguments, cached from the config row in Init and passed on to
    /// GetQuestProgress.
    /// </summary>
    private int QuestType;
    private string arg1;
    private int arg2;
    private int arg3;
    private void Awake()
    {
    }
    void OnEnable()
    {
        // The handler is removed again in OnDisable, so only enabled panels react to progress
        // updates.
        Singleton<Game>.Instance.UpdateQuestProgressEvt += SetProgress;
        
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.UpdateQuestProgressEvt -= SetProgress;
            
    }


    /// <summary>
    /// Only events for this panel's quest type are handled. A Finished quest forces the bar to 1.0,
    /// and only an exact 1.0 enables the collect button and switches the bar sprite. Below 1.0 it
    /// only changes the sprite and leaves the button as it was.
    /// </summary>
    private void SetProgress(int type)
    {
        if (type == QuestType)
        {
            if (mQuest.state == EmpireQuestState.Finished)
            {
                Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, true);
            }
            else
            {
                Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, false);
            }

            if (mQuest.state == EmpireQuestState.Finished)
            {
                ProgressSlider.value = 1.0f; 
                
            }
            if (ProgressSlider.value == 1.0f)
            {
                collectBtn.GetComponent<UIButton>().isEnabled = true;
                collectBtnLabel.color = Color.white;
                ProgressSliderForeground.spriteName = "TY-chengsejindu";
            }
            else
            {
                ProgressSliderForeground.spriteName = "LOGIN-jindu_tiao";
            }
        }
    }

    /// <summary>
    /// Adds one reward row under anchor and places it at the current height. Three calls place rows
    /// at y = -30, -80 and -130. The ShowBg field is always passed as false.
    /// </summary>
    private void SetItem(GameObject prefab ,string resname, string num , string icon,string spritename, bool showIconBg = false)
    {
        GameObject go = NGUITools.AddChild(anchor, prefab);
        QuestRewardItemDetail script = go.GetComponent<QuestRewardItemDetail>();
        ShowBg = false;
        script.InitQuestRewardItemDetail(resname, num, icon, spritename, ShowBg, showIconBg);
        Vector3 pos = Vector3.zero;
        pos =  new Vector3(0 , height, 0);
        height -= 50;
        go.transform.localPosition =pos;
    }

    public void Init(EmpireQuest quest)
    {
        mQuest = quest;
        // The lookup yields -1 when no type is known, and in that case TypeIcon keeps its current
        // texture.
        int tianfu = Game.QuestMgr.GetEmpireQuestType(quest.id);
        if (tianfu != -1)
        {
            TypeIcon.mainTexture = GameAssetCache.LoadTexture( EmpireQuestListMgr.GetQuestIcon(tianfu), false, true, true);
        }
        ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);
        QuestType = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
        arg1 = row.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
        arg2 = (int)row.GetRowField(ExlField_EmpireQuest.Arg2);
        arg3 = (int)row.GetRowField(ExlField_EmpireQuest.Arg3);
        // QuestType was just read from the row, so the type check in SetProgress passes and the
        // bar is filled before the button state is set below.
        SetProgress(QuestType);
        
        string path = (string)row.GetRowField(ExlField_EmpireQuest.QuestIcon);
        Icon.mainTexture = GameAssetCache.LoadTexture(path, false, true, true);
        // For building icons the texture is first sized to its native pixels and then scaled down
        // to 0.8.
        if (path.Contains("BuildingIcon"))
        {
            Icon.MakePixelPerfect();
            Icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        

        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItemDetail", false, true, true);
        titleLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName));
        detailLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));

        // A value of -1 means the row has no gold reward. Energy and oil follow the same rule.
        int rungold = (int)row.GetRowField(ExlField_EmpireQuest.RewardGold);
        if (rungold != -1)
        {
            string mNameText = ExlDataMgr.GetText(1081);
            // Resource rows show "+" with the amount formatted by ToQianFenHaoString, pass an
            // empty icon and name a sprite instead.
            SetItem(prefab, mNameText, "+" + GameCoinUtil.ToQianFenHaoString(rungold), string.Empty, "TY-goldsmall");
        }

        int energy = (int)row.GetRowField(ExlField_EmpireQuest.RewardEnergy);
        if
            (energy != -1)
        {
            string mNameText = ExlDataMgr.GetText(2317);
            SetItem(prefab, mNameText, "+" + GameCoinUtil.ToQianFenHaoString(energy), string.Empty, "ZY-electric");
        }

        int oil = (int)row.GetRowField(ExlField_EmpireQuest.RewardOil);
        if
            (oil != -1)
        {
            string mNameText = ExlDataMgr.GetText(2314);
            SetItem(prefab, mNameText, "+" + GameCoinUtil.ToQianFenHaoString(oil), string.Empty, "ZY-oil");
        }

        int uranium = (int)row.GetRowField(ExlField_EmpireQuest.RewardUranium);
        // Uranium is skipped at 0 as well as at -1.
        if
            (uranium != -1 && uranium != 0)
        {
            string mNameText = ExlDataMgr.GetText(2313);
            SetItem(prefab, mNameText, "+" + GameCoinUtil.ToQianFenHaoString(uranium), string.Empty, "ZY-uranium");
        }

        int rewardItem = (int)row.GetRowField(ExlField_EmpireQuest.RewardItem);
        int RewardNum = (int)row.GetRowField(ExlField_EmpireQuest.Num);
        if
            (rewardItem != -1)
        {
            string name = ExlField_Item.GetItemName(rewardItem);
            // Item rows show "*" and the count, for example "*3", use the item's resource as the
            // icon, and turn on the icon background.
            SetItem(prefab, name, "*" + RewardNum, ExlField_Item.GetItemRes(rewardItem), string.Empty, true);
        }
        
        // The button is set here in both directions, because SetProgress can only enable it.
        if (quest.state == EmpireQuestState.Finished || ProgressSlider.value == 1.0f)
        {
            collectBtn.GetComponent<UIButton>().isEnabled = true;
            collectBtnLabel.color = Color.white;
        }
        else
        {
            collectBtn.GetComponent<UIButton>().isEnabled = false;
            collectBtnLabel.color = Color.gray;
        }
    }
    
    

    public void OnCollectBtnClick()
    {
        // The deliver message takes 1 and the quest id, in that order.
        GameSendMsg.C2SDeliverMission(1, mQuest.id);
        LittleLoading.Open(5f);
        CloseUIWindow();
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
