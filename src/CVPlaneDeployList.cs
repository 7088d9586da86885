/*
 * Fills one slot of a carrier's plane-deploy grid. InitPlane and SetCurGridPlane fill the slot
 * from a PBItem and load the plane data row in InitPlane2, and SetNull empties the slot.
 * setBianDui searches the battle planes of every carrier in CVMgr for this plane's produce_id to
 * choose the formation badge. GetInfo sends the slot's produce id, data row, plane info and empty
 * flag to the parent CVPlaneDeployUI.
 */
using System;
using UnityEngine;
using net_pb;
public class CVPlaneDeployList : MonoBehaviour
{

    public UITexture HeadSprite;
    public UILabel PlaneLvLabel;
    public UISprite HeadPinZhi;
    public UISprite QualityBg;
	public UISprite BianduiSpr;
    public UILabel NullLabel;
    /// <summary>
    /// Holds item_id after InitPlane, -99 after SetCurGridPlane and 0 after SetNull; this is the
    /// value GetInfo reports.
    /// </summary>
    private int curPlaneProduceId;
    private PBPlaneInfo curPlaneInfo;

	private ExlRow _line;
    private CVPlaneDeployUI deployParentPanel;
    /// <summary>
    /// Becomes false only when InitPlane2 finds a data row, and SetNull sets it back to true.
    /// </summary>
    private bool isNull = true;
    public void InitPlane(PBItem plane, CVPlaneDeployUI deployUI)
    {
        deployParentPanel = deployUI;
        // A null plane only records the parent; the slot's visuals stay unchanged.
        if (plane != null)
        {
            HeadSprite.gameObject.SetActive(true);
            HeadPinZhi.gameObject.SetActive(true);
            NullLabel.gameObject.SetActive(false);
            QualityBg.spriteName = "FJ-zhanshikuangdi_hui";
            curPlaneProduceId = plane.item_id;
            curPlaneInfo = plane.plane;
            // Runs after curPlaneInfo is assigned, because the search matches on its produce_id.
            setBianDui();

	        InitPlane2(curPlaneInfo.plane_id);
        }

    }

    private void InitPlane2(int curPlaneId)
    {
        ExlRow line = ExlDataMgr.AirPlane.GetRowById(curPlaneId);
        // If no row is found, isNull and _line keep their earlier values, although the head and
        // badge objects are already active.
        if (line != null)
        {
            isNull = false;
            this._line = line;
            HeadSprite.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AirPlane.Res).ToString(),false,true,true);
            int quality = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());
            HeadPinZhi.spriteName = Game.DockMgr.GetqualityIcon(quality);
            // The level text is text 2000173 followed by the level number, for example that text
            // plus "7" for level 7.
            PlaneLvLabel.text = ExlDataMgr.GetText(2000173) + curPlaneInfo.level; 
            PlaneLvLabel.color = AirItemList.GetqualityLineIcon(quality);
			QualityBg.color = AirItemList.GetqualityLineIcon( (Int32)line.GetRowField(ExlField_AirPlane.PlaneQuality) );
        }
    }

    public void SetNull(CVPlaneDeployUI deployUI)
    {
        deployParentPanel = deployUI;
        HeadSprite.gameObject.SetActive(false);
        HeadPinZhi.gameObject.SetActive(false);
        curPlaneProduceId = 0;
        NullLabel.gameObject.SetActive(true);
        QualityBg.color = Color.white;
        isNull = true;
    }

    public void SetCurGridPlane(PBItem plane, CVPlaneDeployUI deployUI)
    {
        deployParentPanel = deployUI;
        if (plane != null)
        {
            HeadSprite.gameObject.SetActive(true);
            HeadPinZhi.gameObject.SetActive(true);
            NullLabel.gameObject.SetActive(false);
            QualityBg.spriteName = "FJ-zhanshikuangdi_hui";
            // Unlike InitPlane, this path reports -99 as the produce id in GetInfo instead of the
            // item id.
            curPlaneProduceId = -99;
            curPlaneInfo = plane.plane;
            setBianDui();

	        InitPlane2(curPlaneInfo.plane_id);
        }

    }
	 private void setBianDui()
	 {
		 int bianduiId = 0;
		 foreach(S2CAirCraftCarrier cv in Game.CVMgr.CVInfoList)
		 {
			 if (cv.battlePlane != null)
			 {
				 foreach(PBIntPlaneInfo pBIntPlanInfo in cv.battlePlane){
					 // The loop does not stop at a match, so when several carriers list the same
					 // produce_id, the last one in CVInfoList sets the id; no match leaves 0 and
					 // hides the badge.
					 if (pBIntPlanInfo.info != null && this.curPlaneInfo != null && pBIntPlanInfo.info.produce_id ==  this.curPlaneInfo.produce_id)
					 {
						 bianduiId = cv.formationId;
					 }
				 }
			 }
		 } //结束CVInfoList循环

		if (BianduiSpr != null)
		{
			BianduiSpr.gameObject.SetActive(true);
		}
		
		// Ids 1 to 5 pick TY-biandui_1 to _5; larger ids leave the badge visible with its previous
		// sprite.
		if (bianduiId <= 0)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.gameObject.SetActive(false);
			}
		}
		else if (bianduiId == 1)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.spriteName = "TY-biandui_1";
			}
		}
		else if (bianduiId == 2)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.spriteName = "TY-biandui_2";
			}
		}
		else if (bianduiId == 3)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.spriteName = "TY-biandui_3";
			}
		}
		else if (bianduiId == 4)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.spriteName = "TY-biandui_4";
			}
		}
		else if (bianduiId == 5)
		{
			if (BianduiSpr != null)
			{
				BianduiSpr.spriteName = "TY-biandui_5";
			}
		}
	}

    public void GetInfo()
    {
        if (deployParentPanel != null)
        {
			// The empty flag lets the parent tell an empty slot from a filled one; an empty slot
			// also reports produce id 0.
			deployParentPanel.SetPlaneProductId(curPlaneProduceId,this._line,curPlaneInfo, this.isNull, true);
        }
    }
}
