/*
 * Shows one row of the carrier list for an S2CAirCraftCarrier: name, head image, quality badge,
 * state label and formation badge. Init looks up the CV data row from infoId, fills the parts that
 * depend only on that row, and then calls UpdateCV, which can be called again later with fresh
 * server data to refresh level, experience, state and formation. GetInfo and ShowDes pass row
 * clicks on to the owning CVBaseUI.
 */
using System;
using UnityEngine;
using net_pb;
using mibelor;
public class CVList : MonoBehaviour
{
    [HideInInspector]
    public int CVId;
    [HideInInspector]
    public int CVProduceId;
    /// <summary>
    /// Stays -1 until UpdateCV copies the carrier's formationId.
    /// </summary>
    [HideInInspector]
    public int CVBianduiId = -1;
    public UILabel CVNameLabel;
    public UITexture CVHeadTexture;
    public UISprite CVPinZhiSpr;
    public UISprite CVBianduiSpr;
    public UILabel CVStateLabel;

    private S2CAirCraftCarrier tempCV;
    private CVBaseUI tempCVBaseUI;
    private ExlRow templine;
    private int curPinZhi = -1;
    private Int32 curCVLv;
    private Int64 curCVExp;
    private string detailStr;
    private Texture bannerTexture;
    /// <summary>
    /// Remains 0 on the first Init if the row is missing, so the name colour comes from
    /// GetQualityColor(0) and no badge is set.
    /// </summary>
    private int quality;
    void Awake()
    {
    }

    public void GetInfo()
    {

        if (this.tempCVBaseUI != null)
        {
            this.tempCVBaseUI.SetInfoShow(this.tempCV,true);
        }
    }

    public void Init(CVBaseUI uiInfo, S2CAirCraftCarrier cv)
    {
        tempCV = cv;
        this.tempCVBaseUI = uiInfo;
        ExlRow line = ExlDataMgr.CVData.GetRowById(cv.infoId);
        templine = line;
        CVId = cv.infoId;
        CVProduceId = cv.produceId;

        if (line != null)
        {
            CVNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());
            String BodyImgString = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            this.CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(BodyImgString,false,true,true);
            
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());
            // Parses the field's text form; text that is not an integer throws a FormatException.
            quality = int.Parse(line.GetRowField(ExlField_CVData.CVQuality).ToString());
            SetLv(quality);

        }

        CVNameLabel.color = Game.DockMgr.GetQualityColor(quality);

        UpdateCV(cv);
    }

    /// <summary>
    /// Updates only the server-changing fields; the name, image and quality set by Init are not
    /// touched.
    /// </summary>
    public void UpdateCV(S2CAirCraftCarrier newCV)
    {
        curCVLv = newCV.level;
        curCVExp = newCV.exp;
		this.CVBianduiId = newCV.formationId;
        if (CVStateLabel!=null)
        {
            CVStateLabel.gameObject.SetActive(true);
            CVStateLabel.text = Game.CVMgr.GetStateLabelText(newCV.state);
            CVStateLabel.color = Game.CVMgr.GetStateLabelColor(newCV.state);
        }

        //判断编队ID
        setBianDui(CVBianduiId);
    }

	private void setBianDui(int bianduiId)
	{
		if (CVBianduiSpr != null)
		{
			CVBianduiSpr.gameObject.SetActive(true);
		}

		// The badge is shown first and then hidden for ids of 0 or below; ids 1 to 5 pick
		// TY-biandui_1 to _5, for example 3 gives TY-biandui_3, and larger ids stay visible with
		// the previous sprite.
		if (bianduiId <= 0)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.gameObject.SetActive(false);
			}
		}
		else if (bianduiId == 1)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.spriteName = "TY-biandui_1";
			}
		}
		else if (bianduiId == 2)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.spriteName = "TY-biandui_2";
			}
		}
		else if (bianduiId == 3)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.spriteName = "TY-biandui_3";
			}
		}
		else if (bianduiId == 4)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.spriteName = "TY-biandui_4";
			}
		}
		else if (bianduiId == 5)
		{
			if (CVBianduiSpr != null)
			{
				CVBianduiSpr.spriteName = "TY-biandui_5";
			}
		}
	}

    void SetLv(Int32 lv)
    {
        // Reads the quality field rather than the lv argument; Init passes quality, so both hold
        // the same value there.
        if (quality == 2)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (quality == 3)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (quality == 4)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (quality == 5)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    public void ShowDes()
    {
        if (this.tempCVBaseUI != null)
        {
            this.tempCVBaseUI.ShowDes();
        }
        // The guide is advanced even when no parent UI is set.
        Game.C2CGuide();
    }
}
