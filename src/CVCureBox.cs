/*
 * Shows the gold price of a paid cure for one carrier and sends the cure request when the player
 * confirms. Init stores the carrier produce id and price, then fills the quality badge, body image
 * and country banner from a CV data row. OnClickOkBtn checks the price and the player's gold, then
 * either asks for confirmation or calls OnClickOkBtn2 directly, which opens a loading spinner and
 * sends the request. While the box is enabled it listens for the carrier-info update event, and
 * CloseThis ends the spinner and closes the windows.
 */
using System;

using UnityEngine;

using mibelor;
using net_pb;

public class CVCureBox:MonoBehaviour
{
	public UILabel NeedNumLabel;
	public UISprite CVPinzhiSpr;
	public UITexture CVHeadTexture;
	public UITexture CVCountryBanner;
	
	private Int32 curNeed = 0;
	private Int32 curCVProduceId = -1;
    
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps CloseThis attached only while the
        // box is active, so a hidden box does not react to later carrier updates.
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += CloseThis;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= CloseThis;
    }
	
	/// <summary>
	/// A null line still sets the id, price and label; the quality badge, body image and banner
	/// then keep whatever they showed before.
	/// </summary>
	public void Init(Int32 CVProduceId, Int32 price, ExlRow line)
	{
		this.curCVProduceId = CVProduceId;
		this.curNeed = price;
		this.NeedNumLabel.text = GameCoinUtil.ToQianFenHaoString(price);
		
		if (null != line)
		{
			Int32 lv = (Int32)line.GetRowField(ExlField_CVData.CVQuality);
			SetLv(lv);
			
			String BodyImgString = line.GetRowField(ExlField_CVData.BodyRes).ToString();
			this.CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(BodyImgString,false,true,true);
			
			Int32 CVCountryID = (Int32)line.GetRowField(ExlField_CVData.CVCountry);
			this.CVCountryBanner.mainTexture = ExlField_CVData.GetCountryBanner(CVCountryID);
		}
	}
	
	private void SetLv(Int32 lv)
    {
        // Levels 2 to 5 map to the C, B, A and S badges; any other level leaves the sprite name
        // unchanged.
        if (lv == 2)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinzhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    public void OnClickOkBtn()
    {
		// A zero or negative price is rejected with message -20004 before gold is checked.
		if (this.curNeed <= 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-20004, false, new object[0]);
			return ;
		}
		if(this.curNeed > Singleton<Game>.Instance.ClientRoleInfo.gold)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false, new object[0]);
			return ;
		}
		// A nonzero RoleData[209] shows a confirmation box whose confirm callback is
		// OnClickOkBtn2; zero sends the request at once.
		Int64 ifShowConfirmMsgBox = (Int64) Singleton<Game>.Instance.RoleData[209];
		if (ifShowConfirmMsgBox != 0)
		{
			new MessageCase().Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(this.curNeed)), WorldUIMain.Instance.CenterCityUI,
			                       this.OnClickOkBtn2, null, null, null, string.Empty, 0);
		}
		else
		{
			this.OnClickOkBtn2(null);
		}
	}
	
	private void OnClickOkBtn2(System.Object obj)
	{
		// The spinner is closed by CloseThis when the update event arrives.
		LittleLoading.Open(10f);
		GameSendMsg.C2SCureByMoney(this.curCVProduceId);
	}

    private void CloseThis(S2CAirCraftCarrier info)
    {
        LittleLoading.Close();

        Singleton<MessageTotalMgr>.Instance.PushMessage(223, false, new object[0]);
		WorldUIMain.Instance.CloseWindows(null);
    }
}
