/*
 * Shows one required material: an icon and quality background from the Item table, then the owned
 * count against the needed count. Pressing the icon opens a description tip with the material's
 * name and sources, and releasing it closes the tip.
 */
using UnityEngine;

public class CvComItem : MonoBehaviour
{
	public UISprite ItemBg;
	public UITexture ItemIcon;
	public UILabel ItemTex;

	public int NeedItemNum;
	public int OwnItemNum;

	private int _ItemId;

	/// <summary>
	/// NeedItemNum must be set before this call. For example, owning 3 with 5 needed shows 3/5 in
	/// red, while owning 5 of 5 shows green.
	/// </summary>
	public void InitItem(int ItemId = 0)
	{
		_ItemId = ItemId;
		var itemRow = ExlDataMgr.Item.GetRowById(ItemId);
		if(itemRow != null)
		{
			ItemIcon.mainTexture = GameAssetCache.LoadTexture(itemRow.GetRowField(ExlField_Item.Res).ToString());
			int itemQuality = (int)itemRow.GetRowField(ExlField_Item.ItemQuality);
			ItemBg.spriteName = GameAssetCache.GetQualityBgItem(itemQuality);
		}

		OwnItemNum = Game.AirPlaneMgr.GetAirMaterialNum(ItemId);

		Color Tcolor = new Color(155.0f/255.0f,255.0f/255.0f,124.0f/255.0f);
		if(OwnItemNum < NeedItemNum)
		{
			Tcolor = new Color(255.0f/255.0f,83.0f/255.0f,83.0f/255.0f);
		}
		ItemTex.color = Tcolor;
		ItemTex.text = OwnItemNum+"/"+NeedItemNum;
	}

	public void ClickIconDown()
	{
		DesTipMgr.OnenTip(ExlField_Material.GetName(_ItemId),AirPlaneUI.GetPathWays(ExlDataMgr.Material.GetRowById(_ItemId)),this.gameObject,new Vector3(-48.0f,-150.0f,0.0f),true,true);
	}

	public void ClickIconUp()
	{
		DesTipMgr.CloseTip();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
