/*
 * Types out a guide-detail row's text on a label with a TypewriterEffect, one '#'-separated
 * segment at a time, then fades the panel out and advances the guide. InitGuideTypeEffect stores
 * the row, blinks the marker, and after half a second shows the first segment through
 * InitGuideTypeEffect2. Clicks step through the segments, and FinishType shows the more-text hint
 * when typing completes. For guide 2 at detail 14 it reports progress steps 14 to 18 to the
 * server, with des_index tracking which step is due.
 */
using UnityEngine;
using System;

public class GuideTypeEffect : MonoBehaviour
{
    public GameObject AllPanel;
    public GameObject MoreText;
    public UISprite Marker;
    TypewriterEffect twe;
    UILabel Des;
    public TweenAlpha TA;
    bool PlayTypeOver;
    bool BeOver;
    ExlRow line;
    int des_index;
    string[] AllDes = new string[10];
    void Awake()
    {
        twe = gameObject.GetComponent<TypewriterEffect>();
        // Typing speed comes from game config entry 45, parsed as an integer.
        twe.charsPerSecond = int.Parse(ExlField_GameConfig.GetArg1(45).ToString());
        Des = gameObject.GetComponent<UILabel>();
        MoreText.SetActive(false);
    }
    void Start()
    {
        if (TA != null)
        {
            des_index = 0;
            // Step 14 is reported when the fade-in starts.
            if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)
            {
                GameSendMsg.C2SAddNewGuide(-1, 14);
            }
            TA.PlayForward();
        }
    }
    void SetMarker()
    {
        if (Marker.enabled)
        {
            Marker.enabled = false;
        }
        else
        {
            Marker.enabled = true;
        }
    }
    public void InitGuideTypeEffect(ExlRow line)
    {
        this.line = line;
        if ((int)line.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            BeOver = true;
        }
        else
        {
            BeOver = false;
        }
        string AllText = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString()); ;
        string[] AllTextSplit = AllText.Split('#');
        for (int i = 0; i < AllTextSplit.Length; i++)
        {
            AllDes[i] = AllTextSplit[i];
        }
        // Four toggles 0.1 s apart blink the marker twice and leave it in its starting state
        // before the text appears.
        Invoke("SetMarker", 0.1f);
        Invoke("SetMarker", 0.2f);
        Invoke("SetMarker", 0.3f);
        Invoke("SetMarker", 0.4f);
        Invoke("InitGuideTypeEffect2", 0.5f);
    }
    public void FinishType()
    {
        for (int i = 0; i < AllDes.Length; i++)
        {
            if (Des.text.ToString().Trim() == String.Empty)
                break;
            // The check for index 2 runs before the check for index 1, so one call sends at most
            // one report. After step 15 sets index 1, the first typing end sends 16 and moves to
            // 2; the typing end of the segment shown with step 17 then sends 18.
            if (des_index == 2 && UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)
            {
                GameSendMsg.C2SAddNewGuide(-1, 18);
                break;
            }
            if (des_index == 1 && UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)
            {
                GameSendMsg.C2SAddNewGuide(-1, 16);
                des_index++;
                break;
            }
        }
        MoreText.SetActive(PlayTypeOver);

    }
    public void InitGuideTypeEffect2()
    {
        PlayTypeOver = true;
        if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)
        {
            GameSendMsg.C2SAddNewGuide(-1, 15);
            des_index = 1;
        }
        InitEffect(AllDes[0]);
    }
    void InitEffect(string des)
    {
        MoreText.SetActive(false);
        Des.text = des;
        twe.ReSetText();
        twe.Finish();
    }
    public void ClickGuideShipTips()
    {
        //Finish play music
        string src = line.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        int DetailType = (int)line.GetRowField(ExlField_GuideDetail.DetailType);
        if (src != "0" && DetailType != 1)
        {
            AudioClip ui_snd = GameAssetCache.LoadAudioClip(src);
            if (ui_snd != null)
            {
                BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(ui_snd);
            }
        }
        //end finish music
        if (!PlayTypeOver)
            return;
        // An enabled TweenAlpha means a fade is still running, so clicks wait for it.
        if (TA != null && TA.enabled == true)
            return;
        for (int i = 0; i < AllDes.Length; i++)
        {
            if (AllDes[i] != null && AllDes[i] != String.Empty && AllDes[i].Contains(Des.text) && AllDes[i] != Des.text)
            {
                twe.Finish();
                return;
            }
            else if (AllDes[i] != null && AllDes[i] != String.Empty && AllDes[i] == Des.text && i + 1 < AllDes.Length && AllDes[i + 1] != null)
            {
                if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)
                {
                    GameSendMsg.C2SAddNewGuide(-1, 17);
                    des_index = 2;
                }
                InitEffect(AllDes[i + 1]);
                return;
            }
        }

        // Fades from opaque to transparent and, through NGUI's callWhenFinished, calls Close on
        // this object when done.
        if (TA != null)
        {
            TA.from = 1;
            TA.to = 0;
            TA.callWhenFinished = "Close";
            TA.eventReceiver = gameObject;
            TA.ResetToBeginning();
            TA.PlayForward();
        }
    }
    void Close()
    {
        Game.C2CGuide();
        Destroy(AllPanel);
        // BeOver, set when Next is -1, ends the guide sequence by hiding the guide box and moving
        // on.
        if (BeOver)
        {
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.settype(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();
        }
    }
}
