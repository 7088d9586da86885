/*
 * Fills one row of a plane list with per-plane slots. FlyInit stores a row number starting at 1,
 * ShowFlyElement finds that row's slice of the manager's plane list, and SetFlyInfo fills one
 * slot's child widgets from the plane's table row.
 */
using net_pb;
using UnityEngine;

public class FleetCradFlyItem : MonoBehaviour
{
	public GameObject IsTitleShow;
	public GameObject[] FlyNum;
	public UISprite planeIcon;
	public UISprite bgbound;
	public UISprite werponIcon;
	public UILabel planeName;

	private int _Rows;
	private int _Num;

	public void FlyInit(int rows)
	{
		_Rows = rows;
		_Num = Game.FleetCardMgr.GetNewAllPlane().Count%FlyNum.Length;
		
		ShowFlyElement();
	}
	
	public void SetFlyShow(bool isShow)
	{
		IsTitleShow.SetActive(isShow);
	}
	
	void ShowFlyElement()
	{
		// Planes left after filling rows 1 to _Rows; a negative value means this row is only
		// partly full. Example: 10 planes, 4 slots, row 3 gives 10 - 12 = -2.
		int subNum = Game.FleetCardMgr.GetNewAllPlane().Count-_Rows*FlyNum.Length;
		int flyIndex = 0;
		
		// Row 0 leaves every slot as it is.
		if(_Rows == 0)
		{
			return;
		}
		else if(_Rows == 1)
		{
			// Both branches give (_Rows - 1) * FlyNum.Length, the list index of this row's first
			// plane.
			flyIndex = _Rows*FlyNum.Length;
			flyIndex -= FlyNum.Length;
		}
		else 
		{
			flyIndex = _Rows*FlyNum.Length;
			flyIndex -= FlyNum.Length;
		}

		if(subNum >= 0)
		{
			for(int i = 0; i < FlyNum.Length; ++i)
			{
				SetFlyInfo(flyIndex+i,i);
			}
		}
		else
		{
			// With subNum = -2 and 4 slots, only slots 0 and 1 are filled, from list indexes 8 and
			// 9.
			for(int i = 0; i < subNum+FlyNum.Length; ++i)
			{
				SetFlyInfo(flyIndex+i,i);
			}
		}
	}
	
	void SetFlyInfo(int flyindex,int index)
	{
		PBPlaneInfo planeInfo = Game.FleetCardMgr.GetNewAllPlane()[flyindex];
		int planeTypeid = planeInfo.plane_id;

		ExlRow line = ExlDataMgr.AirPlane.GetRowById(planeTypeid);
		// A plane id missing from the table leaves its slot inactive.
		if(line == null)
			return;
		FlyNum[index].SetActive(true);
		UITexture planeIcon = FlyNum[index].GetComponentInChildren<UITexture>();
		// The indexes used below depend on the slot's child order; index 0 is the slot's own
		// transform.
		Transform[] vrd =  FlyNum[index].GetComponentsInChildren<Transform>();
		int fType = (int)line.GetRowField(ExlField_AirPlane.PlaneType);
		string phytype = string.Empty;
		if(fType == 1)
		{
			phytype = "TY-zhanliejianpao";
		}
		else if(fType == 2)
		{
			phytype = "TY-xunyangjianpao";
		}
		else
		{
			phytype = "TY-quzhujianpao";
		}
		UITexture planeLogo = vrd[3].GetComponent<UITexture>();
		planeLogo.mainTexture = GameAssetCache.LoadTexture (ExlField_AirPlane.GetRes(planeTypeid),false,true,true);
		UISprite bgbound = vrd[1].GetComponent<UISprite>();
		int quality = (int)line.GetRowField(ExlField_AirPlane.PlaneQuality);
		// The quality colour is shared by the border, the name and the level text.
		bgbound.color = AirItemList.GetqualityLineIcon(quality);
		UISprite werponIcon = vrd[4].GetComponent<UISprite>();
		werponIcon.spriteName = Game.DockMgr.GetqualityIcon(quality);
		UILabel planeName = vrd[6].GetComponent<UILabel>();
		planeName.text = ExlDataMgr.GetTranslation( line.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		planeName.color = AirItemList.GetqualityLineIcon(quality);
		UILabel planeLevel = vrd[7].GetComponent<UILabel>();
		planeLevel.text = ExlDataMgr.GetText(2000173)+ planeInfo.level;
		planeLevel.color = AirItemList.GetqualityLineIcon(quality);
		vrd[2].gameObject.SetActive(false);
	}
	
}
