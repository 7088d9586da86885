/*
 * Drives one row of a daily-mission list built from a server S2CDailyMissionInfo. Init chooses
 * between two layouts. The VIP layout applies to type 4 or type 2 when the player's VIP-limit row
 * allows it and VIP is active; it hides the start and collect buttons and offers auto-complete.
 * The normal layout is driven by mInfo.state. Types 2, 4 and 3 map to the QUEUE_QUESTDAILY,
 * QUEUE_ALLIANCE and QUEUE_VIP queues, and QueueTimeState shows a timer when the running queue
 * belongs to this quest. When the game reports that queue finished, the row swaps to its collect
 * button and asks the parent table to re-lay out.
 */
using UnityEngine;

public class QuestItemMgr : MonoBehaviour 
{
    /// <summary>
    /// Copied from mInfo.id in Init and compared with both the incoming mission id and the queue's
    /// first argument.
    /// </summary>
    public int QuestId;

    public UILabel QuestName;
    public UILabel TimeLabel;
    public GameObject startBtn;
    public UILabel StartBtnLabel;
    public UILabel StartBtnTimeLabel;
    public UISprite StartBtnTimeBg;
    
    public GameObject collectBtn;
    public GameObject tanhaoSprite;
    public GameObject autoComplete;
    public UISprite BackSprite;
    public QuestReward Reward;
    public UISprite Bg;
    public QueueTimeStudyList Queuetime;
    
    /// <summary>
    /// Stays null until Init runs, so RefreshQueueTime returns early on an enable that comes before
    /// Init.
    /// </summary>
    private net_pb.S2CDailyMissionInfo mInfo;
    
    /// <summary>
    /// Stays QUEUE_NULL until QueueTimeState matches a running queue to this quest, so rows without
    /// a timer ignore finish events.
    /// </summary>
    private QueueTimeType qTime = QueueTimeType.QUEUE_NULL;
    //文字颜色
    Color Gray = Color.white;
    Color Green = new Color(61.0f / 255f, 219.0f / 255f, 41.0f / 255f, 1.0f);
    Color Blue = new Color(71.0f / 255f, 139.0f / 255f, 177.0f / 255f, 1.0f);
    Color Purple = new Color(213.0f / 255f, 0f, 235.0f / 255f, 1.0f);
    Color Yellow = new Color(1.0f, 1.0f * 0.5058824f, 6.0f / 255f, 1.0f);
    //图片标识颜色
    Color SpriteGray = Color.white;
    Color SpriteGreen = new Color(61.0f / 255.0f, 219.0f / 255.0f, 41.0f / 255.0f, 1.0f);
    Color SpriteBlue = new Color(30.0f / 255.0f, 175.0f / 255.0f, 1.0f, 1.0f);
    Color SpritePurple = new Color(213.0f / 255.0f, 0.0f, 235.0f / 255f, 1.0f);
    Color SpriteYellow = new Color(1.0f, 140.0f / 255.0f, 0f, 1.0f);

    Color BlueStartBtnLabel = new Color(75.0f / 255f, 182.0f / 255.0f, 243.0f / 255f, 1.0f);

    void OnEnable()
    {
        // The timer is hidden on every enable and is shown again only through CreatQueueTime.
        Queuetime.gameObject.SetActive(false);
        RefreshQueueTime();
        // Unsubscribed in OnDisable, so only active rows react to queue completion.
        Singleton<Game>.Instance.QueueTimeFinish += Instance_QueueTimeFinish;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= Instance_QueueTimeFinish;
    }

    void Instance_QueueTimeFinish(QueueTimeType type)
    {
        if (qTime != QueueTimeType.QUEUE_NULL)
        {
            if (type == qTime)
            {
                // Moves the reward block to y = -30 and shows the collect button. The parent must
                // carry a UITable, because this row's height changes and the list needs
                // repositioning.
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                collectBtn.SetActive(true);
                tanhaoSprite.SetActive(false);
                transform.parent.GetComponent<UITable>().repositionNow = true;
            }
        }
    }
    public void OnStartBtnClick()
    { 
         // Start takes (id, type), while the deliver calls below take (type, id).
         GameSendMsg.C2SDoDailyMission(mInfo.id, mInfo.type);

    }
    void OnCollectBtnClick()
    {
        LittleLoading.Open(5f);
        GameSendMsg.C2SDeliverMission(mInfo.type, mInfo.id);
    }
    /// <summary>
    /// Without active VIP this opens the VIP quests window instead of delivering.
    /// </summary>
    void OnAutoCompleteClick()
    {
       
        if(Game.VIPMgr.GetifActive())
        {
            LittleLoading.Open(5f);
            GameSendMsg.C2SDeliverMission(mInfo.type, mInfo.id);
        }
        else
        {
            WorldUIMain.Instance.OpenUIWindow("Prefabs/VIP/VIPQuests", 0);
        }
    }

    /// <summary>
    /// For types 2, 4 and 3 it looks up the matching queue. When no queue record exists, it moves
    /// the reward block to y = -30. Other types, or an existing queue, leave the row unchanged.
    /// </summary>
    private void RefreshQueueTime()
    {
        if (mInfo == null)
        {
            return;
        }
        if (mInfo.type == 2)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
        }

        else if (mInfo.type == 4)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_ALLIANCE, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
        }

        else if (mInfo.type == 3)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_VIP, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
        }
    }

    /// <summary>
    /// Branches on mInfo.type, not dailyInfo.type, so Init must assign mInfo first. Info for
    /// another mission id is ignored.
    /// </summary>
    public void QueueTimeState(net_pb.S2CDailyMissionInfo dailyInfo)
    {
        if (dailyInfo.id != QuestId)
        {
            return;
        }

        if (mInfo.type == 2)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
            
            // The queue's first argument holds a quest id as text. If it is "17" and QuestId is
            // 17, a QUEUE_QUESTDAILY timer is created; any other id leaves the row without a
            // timer. int.Parse throws if the text is not an integer.
            int questid = int.Parse(queueInfo.args.values[0]);
            if (questid != QuestId)
            {
                return;
            }
            CreatQueueTime(QueueTimeType.QUEUE_QUESTDAILY);
            // Recorded after the timer starts so that Instance_QueueTimeFinish can match this
            // queue type.
            qTime = QueueTimeType.QUEUE_QUESTDAILY;
        }

        else if (mInfo.type == 4)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_ALLIANCE, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
           
            int questid = int.Parse(queueInfo.args.values[0]);
            if (questid != QuestId)
            {
                return;
            }
            CreatQueueTime(QueueTimeType.QUEUE_ALLIANCE);
            qTime = QueueTimeType.QUEUE_ALLIANCE;
            
        }
        
        else if (mInfo.type == 3)
        {
            net_pb.PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_VIP, -1);
            if (queueInfo == null)
            {
                Reward.transform.localPosition = new Vector3(0f, -30f, 0f);
                return;
            }
            
            int questid = int.Parse(queueInfo.args.values[0]);
            if (questid != QuestId)
            {
                return;
            }
            CreatQueueTime(QueueTimeType.QUEUE_VIP);
            qTime = QueueTimeType.QUEUE_VIP;
        }
    }

    /// <summary>
    /// Shows the timer widget and hands it the queue type it should track.
    /// </summary>
    void CreatQueueTime(QueueTimeType queueType)
    {
        Queuetime.gameObject.SetActive(true);
        Queuetime.QueueTimeStudyInfo(queueType);
    }

    public void Init(net_pb.S2CDailyMissionInfo info)
    {
        // Gives each row's start button a name unique per mission, for example "startBtn12" for id
        // 12.
        startBtn.gameObject.name = "startBtn" + info.id;
        // The VIP-limit row is keyed by the player's VIP level. When it is missing, both VIP
        // branches are skipped and the normal layout runs.
        ExlRow VIProw = ExlDataMgr.VIPLimit.GetRowById(Singleton<Game>.Instance.ClientRoleInfo.vip_level);

        // The alliance (type 4) shortcut needs AllianceQuestNoTime > 0 and active VIP.
        if (VIProw != null && (int)VIProw.GetRowField(ExlField_VIPLimit.AllianceQuestNoTime) > 0)
        {
            if(info.type == 4)
            {
                if(Game.VIPMgr.GetifActive())
                {
                    mInfo = info;
                    QuestId = mInfo.id;
                   
                    ExlRow TypeRow = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
                    SetQuality(TypeRow);
                    ExlRow nameRow = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
                    QuestName.text = ExlDataMgr.GetTranslation(nameRow.GetRowField(ExlField_DailyQuestArg.Name).ToString());

                    // State 1 shows a timer and the marker sprite, and any other state offers
                    // auto-complete. The start and collect buttons are hidden either way.
                    if(mInfo.state == 1)
                    {
                        QueueTimeState(info);
                        tanhaoSprite.SetActive(true);
                        autoComplete.SetActive(false);
                    }
                    else
                    {
                        tanhaoSprite.SetActive(false);
                        autoComplete.SetActive(true);
                    }
                    startBtn.SetActive(false);
                    collectBtn.SetActive(false);

                    Reward.Init(info.rewards, Bg);
                    // This early return skips TimeLabel and the state-driven layout below.
                    return;
                }
             
            }
            
        }
        // Same shortcut for daily (type 2) missions, gated by DailyQuestNoTime.
        if(VIProw != null && (int)VIProw.GetRowField(ExlField_VIPLimit.DailyQuestNoTime) > 0)
        {
            if (info.type == 2)
            {
                if (Game.VIPMgr.GetifActive())
                {
                    mInfo = info;
                    QuestId = mInfo.id;

                    ExlRow TypeRow = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
                    SetQuality(TypeRow);
                    ExlRow nameRow = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
                    QuestName.text = ExlDataMgr.GetTranslation(nameRow.GetRowField(ExlField_DailyQuestArg.Name).ToString());


                    if (mInfo.state == 1)
                    {
                        QueueTimeState(info);
                        tanhaoSprite.SetActive(true);
                        autoComplete.SetActive(false);
                    }
                    else
                    {
                        tanhaoSprite.SetActive(false);
                        autoComplete.SetActive(true);
                    }
                    startBtn.SetActive(false);
                    collectBtn.SetActive(false);

                    Reward.Init(info.rewards, Bg);

                    return;
                }
               
            }
        }
        mInfo = info;
        QuestId = mInfo.id;
        // Runs before the labels and the quality are set. It may show the timer if this mission's
        // queue is running.
        QueueTimeState(info);
        Reward.Init(info.rewards, Bg);

        ExlRow TypeRow1 = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
        SetQuality(TypeRow1);
        ExlRow nameRow1 = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
        QuestName.text = ExlDataMgr.GetTranslation(nameRow1.GetRowField(ExlField_DailyQuestArg.Name).ToString());

        TimeLabel.text = mInfo.time.ToSmartTimeFormatString();
        // Start is greyed out and disabled while another mission of the same type is in progress.
        bool isDoingSameQuestType = QuestMgr.IsQuestDoingByType(mInfo.type);
        // States 0 to 3 select start, in progress (marker), collect and none. Any other value
        // leaves these three objects as they were.
        if (mInfo.state == 0)
        {
            startBtn.SetActive(true);
            if (isDoingSameQuestType)
            {
                startBtn.GetComponent<UIButton>().isEnabled = false;
                StartBtnLabel.color = Color.gray;
                StartBtnTimeLabel.color = Color.gray;
                StartBtnTimeBg.color = Color.black;
            }
            else
            {
                startBtn.GetComponent<UIButton>().isEnabled = true;
                StartBtnLabel.color = Color.white;
                StartBtnTimeLabel.color = Color.white;
                StartBtnTimeBg.color = Color.white;
            }
            tanhaoSprite.SetActive(false);
            collectBtn.SetActive(false);
        }
        else if (mInfo.state == 1)
        {
            startBtn.SetActive(false);
            tanhaoSprite.SetActive(true);
            collectBtn.SetActive(false);
        }
        else if (mInfo.state == 2)
        {
            startBtn.SetActive(false);
            tanhaoSprite.SetActive(false);
            collectBtn.SetActive(true);
        }
        else if(mInfo.state == 3)
        {
            startBtn.SetActive(false);
            tanhaoSprite.SetActive(false);
            collectBtn.SetActive(false);
        }
        // The normal layout never offers auto-complete.
        autoComplete.SetActive(false);
    }


    /// <summary>
    /// Quest types 1 to 5 map to a name-label color and a back-sprite color. Any other value leaves
    /// both colors unchanged.
    /// </summary>
    void SetQuality(ExlRow row)
    {
        switch ((int)row.GetRowField(ExlField_DailyQuestType.QuestType))
        {
            case 1:
                QuestName.color = Gray;
                BackSprite.color = SpriteGray;
                break;
            case 2:
                QuestName.color = Green;
                BackSprite.color = SpriteGreen;
                break;
            case 3:
                QuestName.color = Blue;
                BackSprite.color = SpriteBlue;
                break;
            case 4:
                QuestName.color = Purple;
                BackSprite.color = SpritePurple;
                break;
            case 5:
                QuestName.color = Yellow;
                BackSprite.color = SpriteYellow;
                break;
        }

    }

}
