/*
 * Shows one reward icon with its count, then hides itself after a delay. SinlgeInit stores the
 * delay, loop flag and parent object and fills the labels, and OnEnable then loads the sprite and
 * texture and schedules FinEndtTS using that delay. With looping on, the icon scale tween replays
 * over the delay. When the delay ends, the parent, if any, gets an UpdateItemList message and this
 * object is deactivated.
 */
using net_pb;
using System;
using UnityEngine;
public class ItemEffects : MonoBehaviour
{
    public PBReward ItemReward;   
    public int EffectsItemId = 0;
    public UILabel numLabel;
    public UILabel MoreItemsNum;
    public UISprite BgSp;
    public UITexture IconTx;
    public GameObject IconMain;

    public string BgSpName;
    public string IconTxName;

    public GameObject EffectObj;
    TweenScale tc;
    [SerializeField]
    public float BtendTime;
    private float endTime;
    public bool IsType=false;
    public GameObject _prentObj = null;

    /// <summary>
    /// When true, the icon scale tween plays and the reward count label is hidden.
    /// </summary>
    private bool _isShowLoop = false;

    private const string GoldStr = "10001";
    private const string EnergyStr = "10003";
    private const string OilStr = "10004";
    private const string UraniumStr = "10002";


    private void OnEnable()
    {
        BgSp.spriteName = BgSpName;
        IconTx.mainTexture = GameAssetCache.LoadTexture(IconTxName, false, true, true);  
        ItemInt();
    }

    void InitItemInfo()
    {     
        if (numLabel.gameObject.activeSelf)
        {
            numLabel.gameObject.SetActive(false);
        }
        //获得道具的数量
        if (EffectsItemId > 0)
        {
            ExlRow rowdate = ExlDataMgr.Item.GetRowById(EffectsItemId);
            if (rowdate != null)
            {
                // A ShowNum of "-1" leaves the number hidden; a value containing % is shown as is,
                // and any other value is translated first.
                string useString = rowdate.GetRowField(ExlField_Item.ShowNum).ToString();//道具显示的数量
                if (useString != "-1")
                {
                    if (!useString.Contains("%"))
                    {
                        useString = ExlDataMgr.GetTranslation(useString);
                    }
                    if (!numLabel.gameObject.activeSelf)
                    {
                        numLabel.gameObject.SetActive(true);
                    }
                    numLabel.text = useString;
                }
            }
        }


        if (_isShowLoop)
        {
            if (MoreItemsNum.gameObject.activeSelf)
            {
                MoreItemsNum.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!MoreItemsNum.gameObject.activeSelf)
            {
                MoreItemsNum.gameObject.SetActive(true);
            }
            // Rewards whose arg1 equals one of the four named ids show "+" and the amount from
            // ToQianFenHaoString; any other reward shows "x" and the plain amount, e.g. x3.
            if (ItemReward.arg1.ToString() == GoldStr || ItemReward.arg1.ToString() == UraniumStr ||
                ItemReward.arg1.ToString() == OilStr || ItemReward.arg1.ToString() == EnergyStr)
            {
                MoreItemsNum.text = "+" + GameCoinUtil.ToQianFenHaoString(ItemReward.arg2);
            }
            else
            {
                MoreItemsNum.text = "x" + ItemReward.arg2.ToString();
            } 
        }
    }

    /// <summary>
    /// 结束后的销毁脚本
    /// </summary>
    /// <param name="times">结束用的时间</param>
    /// <param name="type">结束类型</param>
    /// <param name="isShowLoop">是否循环播放</param>
    /// <param name="prentObj">发送结束信息过这个obj</param>
    public void SinlgeInit(float times = 0L, bool type = false,bool isShowLoop = false, GameObject prentObj = null)
    {
        IsType = type;
        _prentObj = prentObj;
        _isShowLoop = isShowLoop;

        // times is used only when type is true; otherwise the inspector value BtendTime applies.
        if (IsType)
        {
            endTime = times;
        }
        else
        {
            endTime = BtendTime;
        }
        InitItemInfo();       
    }

    void ItemInt()
    {
        // endTime is read when the object is enabled, so SinlgeInit has to set it before
        // activation.
        Invoke("FinEndtTS", endTime);
        if(_isShowLoop)
        {
            tc = UITweener.Begin<TweenScale>(IconMain);
            LoopInit();
        }       
    }

    void LoopInit()
    {
        tc.ResetToBeginning();
        tc.Play();
        tc.duration = endTime;
    }

    void FinEndtTS()
    {
        // Cancels any invoke still pending before notifying the parent and hiding.
        CancelInvoke();
        if(_prentObj != null)
        {
            _prentObj.SendMessage("UpdateItemList");
        }        
        this.gameObject.SetActive(false);
    }

    void Disable()
    {
        this.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Clears the manager's single-object reference when this object is destroyed.
        Singleton<GetResAndGoosMgr>.Instance.SingObject = null;
    }

   

}
