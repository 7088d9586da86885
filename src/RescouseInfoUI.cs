/*
 * Fills a resource info panel. It sets the given footer text, then uses the first ResourceInfo row
 * that matches the resource type and level to fill three descriptions and three material entries.
 * Each material id is looked up in the Material table to set its translated name and icon. If no
 * row matches, only the footer text changes and every other label keeps its old content.
 */
using UnityEngine;

public class RescouseInfoUI : MonoBehaviour
{
	public UILabel DownInfo;

	public UITexture Icon1;

	public UITexture Icon2;

	public UITexture Icon3;

	public UILabel Name1;

	public UILabel Name2;

	public UILabel Name3;

	public UILabel Des1;

	public UILabel Des2;

	public UILabel Des3;

	public void InitRescouse(int type, int level, string downinfotext)
	{
		DownInfo.text = downinfotext;
		for (int rowIndex = 0; rowIndex < ExlDataMgr.RescouseInfo.GetRowCount(); rowIndex++)
		{
			ExlRow row = ExlDataMgr.RescouseInfo.GetRowByIndex(rowIndex);
			// Returns at the first match, so any later rows with the same type and level are
			// ignored.
			if (row != null && (int)row.GetRowField(ExlField_ResourceInfo.ResourceID) == type && (int)row.GetRowField(ExlField_ResourceInfo.ResourceLevel) == level)
			{
				// Descriptions are shown as stored; only material names go through translation.
				Des1.text = row.GetRowField(ExlField_ResourceInfo.Describe_1).ToString();
				Des2.text = row.GetRowField(ExlField_ResourceInfo.Describe_2).ToString();
				Des3.text = row.GetRowField(ExlField_ResourceInfo.Describe_3).ToString();
				int materialId1 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_1);
				int materialId2 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_2);
				int materialId3 = (int)row.GetRowField(ExlField_ResourceInfo.MaterialID_3);
				setIconAndName(materialId1, Name1, Icon1);
				setIconAndName(materialId2, Name2, Icon2);
				setIconAndName(materialId3, Name3, Icon3);
				return;
			}
		}
	}

	private void setIconAndName(int id, UILabel Name, UITexture icon)
	{
		// Scans the whole table without stopping, so if ids repeat the last match wins. With no
		// match, the name and icon are left as they were.
		for (int rowIndex = 0; rowIndex < ExlDataMgr.Material.GetRowCount(); rowIndex++)
		{
			ExlRow row = ExlDataMgr.Material.GetRowByIndex(rowIndex);
			if (row != null && (int)row.GetRowField(ExlField_Material.MaterialID) == id)
			{
				Name.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Material.Name).ToString());
				string res = row.GetRowField(ExlField_Material.Res).ToString();
				icon.mainTexture = GameAssetCache.LoadTexture(res, false, true, true);
			}
		}
	}
}
