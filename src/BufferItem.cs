/*
 * One row of the buff list. Init fills the icon, title and description from a Buff table row and,
 * when given a boost record, starts a countdown with a progress slider. Update then ticks the
 * countdown down and, when it ends, hides the slider and repositions the parent UITable. The
 * pirate row (id -1) builds a percentage description from a GameConfig row and picks a prefix by
 * march state. RefreshUI, run on enable and on BuffUpdate, restarts the countdown from
 * BufferMgr.itemUserBuff. OnClick opens an item window whose use callback, CheckGetState, may ask
 * for confirmation before sending the use request.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Xml;
public class BufferItem : MonoBehaviour
{
    //Item图标 标题 text描述 btn
    public UITexture image;
    public UILabel title;
    public UILabel des;
    public UILabel ProBarLbl;
    public GameObject slider;
    public UISprite bgSprite;
    /// <summary>
    /// The Buff table row given to Init. RefreshUI skips its work while this is null, and OnClick
    /// and CheckGetState read it.
    /// </summary>
    private ExlRow row;
    public UILabel iconJiaobiao;
    /// <summary>
    /// Text placed before the countdown digits. While it is still null it concatenates as empty.
    /// </summary>
    private string _strctText;
    /// <summary>
    /// Set for the pirate row; it makes OnClick do nothing.
    /// </summary>
    public bool IsPirate = false;
    private double nowTime;
    private double totalTime;
    /// <summary>
    /// True while a countdown is running.
    /// </summary>
    private bool flag = false;
    /// <summary>
    /// The dictionary last passed to RefreshUI. CheckGetState reads it, so it depends on OnEnable
    /// having run RefreshUI.
    /// </summary>
    Dictionary<int, net_pb.PBBoostsLimitCount> dict;
    void OnEnable()
    {
        Singleton<Game>.Instance.BuffUpdate += InitBufferState;
        
       
        RefreshUI(BufferMgr.itemUserBuff);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.BuffUpdate -= InitBufferState;
       
    }

    void InitBufferState()
    {
        RefreshUI(BufferMgr.itemUserBuff);
    }
    private void Update()
    {

        if (flag == true)
        {
            nowTime -= RealTime.deltaTime;       
            ProBarLbl.text = _strctText + ((int)nowTime).ToSmartTimeFormatString();            
            // Slider fill is the elapsed fraction: a total of 600 with 150 left gives 0.75.
            slider.GetComponent<UISlider>().value = (float)(1-nowTime / totalTime);

            if (nowTime <= 0)
            {
                flag = false;
                slider.SetActive(false);
                // Hiding the slider changes the row's size, so the parent must have a UITable to
                // re-lay out the list.
                transform.parent.GetComponent<UITable>().repositionNow = true;
            }
        }
    }

    /// <summary>
    /// 如果不需要保存状态, pb传null即可
    /// </summary>
    public void Init(ExlRow line, net_pb.PBBoostsLimitCount pb = null, net_pb.PBMarchInfo buffMarch = null, long PirateTime =0)
    {
        // Stored first, because RefreshUI, CheckGetState and OnClick all look up boost and item
        // ids through this row.
        row = line;
        image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Buff.Icon).ToString(), false, true, true);
        title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Title).ToString());
        des.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Tip).ToString());
        
        if (pb != null)
        {
            
            if(pb.id == -1)
            {
                IsPirate = true;  
                // nowTime is the full span, while totalTime adds the seconds since PirateTime.
                // Example: begin 1000, end 1600, PirateTime 20 s ago gives 600 and 620, so the
                // slider starts at about 0.03.
                nowTime = (pb.end_time - pb.begin_time);
                long boloffTime = 0;
                if (PirateTime > 0)
                {
                    boloffTime = Game.GetServerTimeMs() / 1000 - PirateTime;
                }
                totalTime = (nowTime) + boloffTime;

                ExlRow line1 = ExlDataMgr.GameConfig.GetRowById(87);
                int livePirte = 0;
                if (line1 != null)
                {
                    // int.Parse throws if Arg1 is not an integer. livePirte stays 0 when the row
                    // is missing.
                    livePirte = int.Parse(line1.GetRowField(ExlField_GameConfig.Arg1).ToString());
                }


                // The division is on integers, so an Arg1 of 1550 becomes "15%" and is inserted as
                // {0} in the Tip text.
                des.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Tip).ToString()), (livePirte / 100).ToString() + "%");
                if (buffMarch != null)
                {
                    // A prefix is chosen only for these march types and states, with states 1 and
                    // 11 sharing text 6039. Any other state keeps the previous _strctText.
                    if (buffMarch.marchType == 20 || buffMarch.marchType == 22 || buffMarch.marchType == 21)
                    {
                        if (buffMarch.state == 1)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                        if (buffMarch.state == 6)
                        {
                            _strctText = ExlDataMgr.GetText(6040);
                        }
                        if (buffMarch.state == 9)
                        {
                            _strctText = ExlDataMgr.GetText(6043);
                        }
                        if (buffMarch.state == 7)
                        {
                            _strctText = ExlDataMgr.GetText(6044);
                        }
                        if (buffMarch.state == 1)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                        if (buffMarch.state == 6)
                        {
                            _strctText = ExlDataMgr.GetText(6040);
                        }
                        if (buffMarch.state == 9)
                        {
                            _strctText = ExlDataMgr.GetText(6043);
                        }
                        if (buffMarch.state == 7)
                        {
                            _strctText = ExlDataMgr.GetText(6044);
                        }
                        if (buffMarch.state == 11)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                    }
                    
                }
            }
            else
            {
                IsPirate = false;
                  // Uses the same absolute gap to the current server second as
                  // BufferBtnState.getUpdateTime.
                  nowTime = Mathf.Abs((float)(pb.end_time - Game.GetServerTimeMs()/1000));
                   totalTime = (pb.end_time - pb.begin_time );
                _strctText = ExlDataMgr.GetText(1036);
            }
            slider.SetActive(true);

            flag = true; 
        }
        else
        {
            flag = false;
            slider.SetActive(false);
            
        }
    }

    void RefreshUI(Dictionary<int, net_pb.PBBoostsLimitCount> buffers)
    {
        // Saved for CheckGetState even when this row's boost is missing.
        dict = buffers;
        // If the boost is absent, nothing changes, and a countdown that is already running keeps
        // going.
        if (row != null && buffers.ContainsKey((int)row.GetRowField(ExlField_Buff.BoostsID)))
        {
            slider.SetActive(true);

            nowTime =  Mathf.Abs((float)(buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].end_time - Game.GetServerTimeMs()/1000));

            totalTime = (buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].end_time - buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].begin_time );

            _strctText = ExlDataMgr.GetText(1036);
            // Reposition runs immediately here, not late, because showing the slider resizes the
            // row.
            transform.parent.GetComponent<UITable>().Reposition();
            flag = true;
        }         
    }

    public void CheckGetState(object msg, int itemId)
    {


        // The active boost is compared with the item being used. If the item's Arg2 names this
        // boost but its Arg3 differs from the active count, text 2402 is shown first and the
        // request is sent only on confirm. Every other case opens the loading indicator and sends
        // one use at once.
        if (dict.ContainsKey((int)row.GetRowField(ExlField_Buff.BoostsID)))
        {
            ExlRow ExlItem = ExlDataMgr.Item.GetRowById(itemId);

            if ((int)ExlItem.GetRowField(ExlField_Item.Arg2) == (int)row.GetRowField(ExlField_Buff.BoostsID) && (int)ExlItem.GetRowField(ExlField_Item.Arg3) != dict[(int)row.GetRowField(ExlField_Buff.BoostsID)].count)
            {
                MessageCase msgCase = new MessageCase();
                msgCase.Show(ExlDataMgr.GetText(2402), null, (dex) => 
                {
                    GameSendMsg.C2SItemUSe(itemId, 1);
                });
            }
            else
            {
                LittleLoading.Open();
                GameSendMsg.C2SItemUSe(itemId, 1);
            }
        }
        else
        {
            LittleLoading.Open();
            GameSendMsg.C2SItemUSe(itemId, 1);
        }
    }
	
	void OnClick ()
    {
        // The pirate row opens no item window.
        if (IsPirate)
        {
            return;
        }
        GameObject deatil = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon", 0);
        if (deatil == null)
        {
            return;
        }
        ItemCommon behaviour = deatil.GetComponent<ItemCommon>();
        // CheckGetState is handed over as the callback that ItemCommon calls when an item is used.
        behaviour.InitItemCommon((int)row.GetRowField(ExlField_Buff.ItemBox), CheckGetState, null);
	}
}
