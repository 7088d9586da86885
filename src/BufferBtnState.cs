/*
 * Shows one icon and a countdown for the current boost or pirate-attack march, and cycles through
 * them when more than one is active. InitBufferBtnState rebuilds the static buffState list: first
 * a synthetic entry with id -1 for the pirate march, then each BufferMgr.itemUserBuff entry that
 * passes GetIfShowByBoostsID. It runs on enable and on the game's BuffUpdate and BufferInit
 * events. Update counts down a three-second tick that calls SetIconChange to show the next entry,
 * and counts down nowTime for the label. getUpdateTime turns the selected entry into nowTime, and
 * PriOldTime is passed on to BufferUI on click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BufferBtnState : MonoBehaviour {

    public UITexture Tex;
    public UISprite NormolSp; 
    public UISprite KuangSpr;
    public TweenColor TColor;
    /// <summary>
    /// Static, so every instance of this component shares one list, and each instance's rebuild
    /// clears it for all of them. An entry with id -1 stands for the pirate march; every other
    /// entry is taken from BufferMgr.itemUserBuff.
    /// </summary>
    static public List<net_pb.PBBoostsLimitCount> buffState = new List<net_pb.PBBoostsLimitCount>(); 
    /// <summary>
    /// Seconds left on the label; getUpdateTime sets it and Update lowers it by RealTime.deltaTime
    /// each frame.
    /// </summary>
    private double nowTime = 0;
    private double totalTime;
    public UILabel ProBarLbl;
    /// <summary>
    /// Position in buffState of the entry the next SetIconChange shows; it wraps to 0 once it
    /// passes the last entry.
    /// </summary>
    private int Index = 0;
    /// <summary>
    /// While true, Update runs the tick_time countdown that rotates icons.
    /// </summary>
    private bool disappear = false;
    private int buffCount = 0;
    /// <summary>
    /// Seconds until the next rotation; SetIconChange resets it to 3.
    /// </summary>
    private float tick_time = 3;
    
    /// <summary>
    /// Server time in whole seconds when the pirate entry was last built. While it is 0,
    /// getUpdateTime subtracts no elapsed time.
    /// </summary>
    private long PriOldTime = 0;

    void OnEnable()
    {
        // Both events lead to the same full rebuild. OnDisable removes the same delegates so that
        // a hidden button stops reacting.
        Singleton<Game>.Instance.BuffUpdate += InitBufferBtnState;
        Singleton<Game>.Instance.BufferInit += InitBufferBtnState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += this.UpDataMarchChange;
        // Rebuild at once so the button is correct as soon as it is shown, not only after the next
        // event.
        InitBufferBtnState();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.BuffUpdate -= InitBufferBtnState;
        Singleton<Game>.Instance.BufferInit -= InitBufferBtnState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= this.UpDataMarchChange;
    }

    private void UpDataMarchChange(net_pb.PBMarchInfo info)
    {
        // The rebuild already inserts the id -1 entry when a march exists, so the search below
        // finds it and swaps in a fresh copy instead of adding a second one.
        InitBufferBtnState();
        net_pb.PBMarchInfo buffMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (buffMarch != null)
        {
            net_pb.PBBoostsLimitCount tempUi = new net_pb.PBBoostsLimitCount();
            tempUi.begin_time = (int)buffMarch.curTime;
            tempUi.end_time = (int)buffMarch.targetTime;
            PriOldTime = 0;
            PriOldTime = Game.GetServerTimeMs() / 1000;
            tempUi.id = -1;
            bool bol = false;
            if (buffState.Count > 0)
            {
                for (int i = 0; i < buffState.Count; i++)
                {
                    // There is no break here, so every id -1 entry is replaced by the same new
                    // object.
                    if (buffState[i].id == -1)
                    {
                        bol = true;
                        buffState[i] = tempUi;
                    }
                }
                if (bol == false)
                {
                    buffState.Add(tempUi);
                }
            }
            else
            {
                buffState.Add(tempUi);
            }
        }
        else
        {
            if (buffState.Count > 0)
            {
                for (int i = 0; i < buffState.Count; i++)
                {
                    if (buffState[i].id == -1)
                    {
                        // The loop stops right after RemoveAt, so only the first pirate entry is
                        // removed and the shifted indices are never read.
                        buffState.RemoveAt(i);

                        break;
                    }
                }
            }
        }
    
    }

    void Update()
    {
        // This is re-checked every frame, so with two or more entries rotation resumes on the
        // frame after InitBufferBtnState clears the flag. With one entry the icon stays fixed.
        if (buffState.Count > 1)
        {
            disappear = true;
        }

        if (disappear)
        {
            // RealTime.deltaTime is NGUI's unscaled delta, so timing does not follow
            // Time.timeScale.
            tick_time -= RealTime.deltaTime;
            if (tick_time <= 0)
            {
                // Example with three entries and Index 0: entry 0 shows and Index becomes 1. Three
                // seconds later entry 1 shows, then entry 2. Next, Index 3 is past the last index,
                // 2, so it wraps to entry 0.
                SetIconChange(); 
            }
        }

        if (ProBarLbl != null && ProBarLbl.gameObject.activeSelf == true)
        {
            nowTime -= RealTime.deltaTime;
            if (nowTime < 0)
            {
                // When the countdown expires, the label is hidden and the list is rebuilt. The
                // rebuild shows the label again if any entries remain.
                ProBarLbl.gameObject.SetActive(false);
                InitBufferBtnState();
            }
            // The cast truncates, so 59.7 seconds is formatted as 59.
            ProBarLbl.text = string.Format(((int)nowTime).ToSmartTimeFormatString());
        }
    }

    void InitBufferBtnState()
    {
        // Clearing first means the list holds only what this pass adds. The pirate entry goes in
        // first, so it becomes buffState[0] and is shown first.
        buffState.Clear();

        net_pb.PBMarchInfo buffMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (buffMarch != null)
        {
            net_pb.PBBoostsLimitCount tempUi = new net_pb.PBBoostsLimitCount();
            tempUi.begin_time = (int)buffMarch.curTime;
            tempUi.end_time = (int)buffMarch.targetTime;
            PriOldTime = 0;
            PriOldTime = Game.GetServerTimeMs()/1000;
            tempUi.id = -1;
            buffState.Add(tempUi);
        
        }

        // Item boosts follow the dictionary's enumeration order, and only those that
        // GetIfShowByBoostsID accepts are added.
        foreach (var item in BufferMgr.itemUserBuff.Values)
        {
            if (BufferMgr.GetIfShowByBoostsID(item.id))
            {
                buffState.Add(item);
            }
        }
        
        
        // 没有buff 
        if (buffState.Count == 0)
        {
            // With nothing to show, the default sprite replaces the frame, label and texture, and
            // rotation stops.
            disappear = false;
            KuangSpr.gameObject.SetActive(false);
            
            if (ProBarLbl.gameObject.activeSelf)
            {
                ProBarLbl.gameObject.SetActive(false);
            }
            NormolSp.gameObject.SetActive(true);
            if (Tex != null)
            {
                Tex.gameObject.SetActive(false);
            }

            disappear = false;
            return;
        }
        NormolSp.gameObject.SetActive(false);

        if (Tex != null)
        {
            
            Tex.gameObject.SetActive(true);
      
        }

        // 显示第一个buff 图标     
        if (buffState.Count >=1)
        {
            if (ProBarLbl != null && ProBarLbl.gameObject.activeSelf == false)
            {
                ProBarLbl.gameObject.SetActive(true);
            }

            // 不淡出
            disappear = false;
            if (Tex != null)
            {
                // Reset to opaque so that an interrupted fade does not leave the icon dim.
                Tex.color = new Color(1, 1, 1, 1);
            }                  
            // nowTime is set from the first entry. The icon is looked up through the Buff row ID
            // that GetBufferBol finds for its boost id.
            getUpdateTime(buffState[0]);
            string str = ExlField_Buff.GetIcon(GetBufferBol(buffState[0].id));
            Tex.mainTexture = GameAssetCache.LoadTexture(str, false, true, true);
       
           
        }

        if (buffState.Count == 1)
        {          
            // With a single entry the fade tween is switched off, since there is nothing to rotate
            // to.
            TweenAlphaFinish();
        }

        KuangSpr.gameObject.SetActive(true);

        if (Tex != null)
        {
            Tex.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Scans the Buff table for a row whose BoostsID equals boostsId and returns that row's ID
    /// field. Null rows are skipped, and the result is 0 when no row matches.
    /// </summary>
    int GetBufferBol(int boostsId)
    {
        for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Buff.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_Buff.BoostsID) == boostsId)
                {
                    return (int)row.GetRowField(ExlField_Buff.ID);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Only sets the tween's target to opaque and disables it. The texture's current colour is set
    /// separately in InitBufferBtnState.
    /// </summary>
    public void TweenAlphaFinish()
    {
        TColor.to = new Color(1, 1, 1,1);
        TColor.enabled = false;
        
    }

    public void SetIconChange()
    {
        // 图标exl
        string str = "Textures/CommonIcons/BUFF-bufftubiao";
        net_pb.PBBoostsLimitCount tempUi = new net_pb.PBBoostsLimitCount();

        tick_time = 3;
        // The fade restarts on every rotation. It goes from opaque to alpha 0.4 over 3 seconds,
        // the same length as tick_time, so it ends just as the next icon appears.
        TColor.ResetToBeginning();

        TColor.from = new Color(1, 1, 1, 1);
        TColor.to = new Color(1, 1, 1, 0.4f);
        TColor.duration = 3;
        TColor.enabled = true;
        // The wrap happens before indexing, which also covers a list that shrank since the last
        // call.
        if (Index > buffState.Count - 1)
        {
            Index = 0;
        }

        tempUi = buffState[Index];
        Index++;
        getUpdateTime(tempUi);
        // A null entry shows the default icon and stops rotation.
        if (tempUi == null)
        {
            Index = 0;
            if (Tex != null)
            {
                Tex.mainTexture = GameAssetCache.LoadTexture(str, false, true, true);
            }
          
            tick_time = 3;
            disappear = false;
        }
        else
        {
            // 显示倒计时
            if (ProBarLbl != null && ProBarLbl.gameObject.activeSelf == false)
            {
                ProBarLbl.gameObject.SetActive(true);
            }
            str = ExlField_Buff.GetIcon(GetBufferBol(tempUi.id));

            if (Tex != null)
            {
                Tex.mainTexture = GameAssetCache.LoadTexture(str, false, true, true);
            }
            
            tick_time = 3;
            // Keep rotating to the next entry.
            disappear = true;
        }
    }

    void getUpdateTime(net_pb.PBBoostsLimitCount bufferInfo)
    {

        // Pirate entry: the span end minus begin, less the seconds since PriOldTime. Example:
        // begin 1000, end 1600, built 20 s ago, gives 580.
        if (bufferInfo.id == -1)
        {

            float boloffTime = 0;
            if (PriOldTime >0)
            {
                boloffTime = Game.GetServerTimeMs() / 1000 - PriOldTime;
            }
           
            nowTime = (bufferInfo.end_time - bufferInfo.begin_time) - boloffTime;
        }
        else
        {

            // Other entries: the absolute gap between end_time and the current server second. End
            // 5000 at 4700 gives 300, and end 5000 at 5100 gives 100.
            nowTime = Mathf.Abs((float)(bufferInfo.end_time - Game.GetServerTimeMs()/1000));
            totalTime =  (bufferInfo.end_time - bufferInfo.begin_time );
        }
    }

    void OnClick()
    {
        GameObject go = WorldUIMain.Instance.OpenWindows("Prefabs/BufferUI/BufferUI", false);
        if (go == null) return;
        BufferUI buff = go.GetComponent<BufferUI>();
        // BufferUI.Init passes this value to its pirate row so that elapsed seconds are taken into
        // account.
        buff.PriOldTime = PriOldTime;
        AudioClip _ShowMusicList = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(_ShowMusicList);
        
    }
    /// <summary>
    /// Returns true when dict is empty, or when it has exactly one entry whose boost
    /// GetIfShowByBoostsID rejects. Otherwise it returns false. The break means only the first
    /// value is ever examined.
    /// </summary>
    bool CheckSpecialBuff(Dictionary<int, net_pb.PBBoostsLimitCount> dict)
    {
        if (dict.Count == 0)
        {
            return true;
        }
        foreach (var item in dict.Values)
        {
            if (dict.Count == 1)
            {
                if (!BufferMgr.GetIfShowByBoostsID(item.id))
                {
                    return true;
                }
            }
            break;
        }
        return false;

    }
}
