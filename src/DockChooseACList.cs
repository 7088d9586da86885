/*
 * Shows one aircraft-carrier slot in a dock selection list: name with level, icon, state,
 * formation number, quality-coloured frame and HP bar, or an empty placeholder when no carrier is
 * given. InitDockChooseACList fills every widget from the carrier's CVData row and stores the
 * carrier and index for later redraws. While enabled, the row listens to the game's carrier-update
 * event and redraws from its stored carrier. Update also polls the carrier manager's list once a
 * second while the HP bar is visible and below full, and refreshes only the bar.
 */
using UnityEngine;
using System;
using net_pb;

public class DockChooseACList :MonoBehaviour{
    [HideInInspector]
    public int Index;
    public UILabel ACName;
    public UITexture ACIcon;
    public GameObject ACNo;
    public UISprite ACClass;
    public UISprite Nember;
    public UILabel ACstate;
    public UISprite BloodFront;
    public UISlider BoodSider;
    public UISprite CVPinZhiDi;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;
    public S2CAirCraftCarrier ThsiAC;
    /// <summary>
    /// Seconds left until the next HP poll; it starts at 0, so the first eligible Update polls at
    /// once.
    /// </summary>
    private float CountDown; //更新血条时间
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps hidden or destroyed rows from being
    /// called by the event.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    /// <summary>
    /// 航母数据改变
    /// </summary>
    private void UpdateCV(S2CAirCraftCarrier info)
    {
        // The event's info argument is not used; the row redraws from ThsiAC, so it shows only
        // what that stored object holds.
        if (ThsiAC != null)
        {
            InitDockChooseACList(ThsiAC, Index);
        }
    }
	public void InitDockChooseACList(S2CAirCraftCarrier AC ,int index)
    {
        Index = index;
        ThsiAC=AC;
        if (AC != null)
        {
            //有航母
            ExlRow CADATArow = ExlDataMgr.CVData.GetRowById(AC.infoId);
            // With no CVData row for infoId, nothing is changed and the widgets keep whatever they
            // showed before.
            if (CADATArow != null)
            {
                ACName.gameObject.SetActive(true);
                // Text 2147, then the level, a space and the translated carrier name.
                ACName.text = ExlDataMgr.GetText(2147) + AC.level +" "+ExlDataMgr.GetTranslation( CADATArow.GetRowField(ExlField_CVData.CVName).ToString());
                ACName.color = Game.DockMgr.GetQualityColor((int)CADATArow.GetRowField(ExlField_CVData.CVQuality));
                ACIcon.gameObject.SetActive(true);
                string icon = CADATArow.GetRowField(ExlField_CVData.BodyRes).ToString();
                ACIcon.mainTexture = GameAssetCache.LoadTexture(icon);
                ACIcon.MakePixelPerfect();
                // MakePixelPerfect sizes the icon to its texture first, so this scale shows it at
                // 80% of that pixel size.
                ACIcon.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                ACNo.SetActive(false);
                Game.DockMgr.GetState(AC.state, 0, ACstate);
                // The sprite name is built from the formation id; formationId 2 gives
                // "TY-biandui_2".
                Nember.spriteName = "TY-biandui_" + AC.formationId;
                //素质
                int quality=(int)CADATArow.GetRowField(ExlField_CVData.CVQuality);
                Setquality(quality);

                BoodSider.gameObject.SetActive(true);

                // Current HP over max HP for this carrier and level; 600 of 1000 gives 0.6. The
                // float cast keeps the division fractional.
                BoodSider.value = AC.currentHp / (float)ExlField_CVData.GetHpRealValue(AC.infoId, AC.level);
                // State 3 gets the red bar sprite; every other state gets the green one.
                if (AC.state == 3) //受损
                {
                    BloodFront.spriteName = "MT-hangmuxuetiao"; //红色
                }
                else
                {
                    BloodFront.spriteName = "MT-hangmuxuetiao_lv";
                }
                
               
            }
        }
        else
        {//没有航母
            // Empty slot: hide name, icon and bar, show the placeholder and put the frame in its
            // neutral colours.
            ACName.gameObject.SetActive(false);
            ACIcon.gameObject.SetActive(false);
            ACNo.SetActive(true);
            BoodSider.gameObject.SetActive(false);
            //品质都设置灰白色
            CVPinZhiDi.color = new Color(50/255f,70/255f,81/255f);
            CVPinZhiBgXiao1.color = new Color(150/255f, 190/255f, 1);
            CVPinZhiBgXiao2.color = new Color(150/255f, 190/255f, 1);
        }
        

    }
    /// <summary>
    /// 设置品质颜色
    /// </summary>
    /// <param name="quality"></param>
    private void Setquality(int quality) {
        // Only qualities 2 to 5 set colours; any other value leaves the frame in the colours of
        // the previous call.
        if (quality == 2)
        {
            CVPinZhiDi.color = new Color(44/255f,77/255f,32/255f);
            CVPinZhiBgXiao1.color = new Color(34 / 255f, 140 / 255f, 0);
            CVPinZhiBgXiao2.color = new Color(34 / 255f, 140 / 255f, 0);
        }
        if (quality ==3)
        {
            CVPinZhiDi.color = new Color(38/255f,68/255f,96/255f);
            CVPinZhiBgXiao1.color = new Color(44 / 255f, 128 / 255f, 204/255f);
            CVPinZhiBgXiao2.color = new Color(44 / 255f, 128 / 255f, 204/255f);
        }
        if (quality ==4)
        {
            CVPinZhiDi.color = new Color(95/255f,53/255f,94/255f);
            CVPinZhiBgXiao1.color = new Color(255 / 255f, 0/255f, 237/255f);
            CVPinZhiBgXiao2.color = new Color(255 / 255f,0/255f, 237/255f);
        }
        if (quality == 5)
        {
            CVPinZhiDi.color = new Color(84/255f,63/255f,25/255f);
            CVPinZhiBgXiao1.color = new Color(255/255f,126/255f,9/255f);
            CVPinZhiBgXiao2.color = new Color(255/255f, 126/255f, 9/255f);
        }

    }
    void Update()
    {
        // Polling runs only while the bar is shown and below 1, so a full bar is never refreshed
        // here.
        if (BoodSider.gameObject.activeSelf&&BoodSider.value<1)
        { //血条进度更新,前提必须在面板active下
            if (CountDown > 0)
            {
                CountDown -= RealTime.deltaTime;
            }
            else
            {
                // The timer is reset before the lookup, giving one lookup per second at most.
                CountDown = 1;
                if (ThsiAC != null)
                {
                    // Matched by produceId; with no match ThsiAC is kept and the bar stays
                    // unchanged.
                    foreach (var ele in Game.CVMgr.CVInfoList)
                    {
                        if (ele.produceId == ThsiAC.produceId)
                        {
                            ThsiAC = ele;
                            SetBloodSlider();
                            break;
                        }
                    }

                }
            }
        }
    }
    private void SetBloodSlider()
    {
        if (ThsiAC == null)
        {
            return;
        }
        //hp/hpmax
        BoodSider.value = ThsiAC.currentHp / (float)ExlField_CVData.GetHpRealValue(ThsiAC.infoId, ThsiAC.level);
    }
}
