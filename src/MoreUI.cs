/*
 * Builds the grid of function entries for this panel. Awake sets the title and fills a static map
 * from building type to prefab. Start filters rows of the More table by show type, sorts them and
 * splits them into rows of RowLength cells, then initializes each cell's SetItemValue with its
 * table row. A delayed call repositions the table and resets the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MoreItem
{
	public int ID;
	public ExlRow Row;
}

public class MoreUI:MonoBehaviour
{

	public UITable table;

	public UIScrollView PanelScrollView;

	/// <summary>
	/// Because it is static, each instance's Awake replaces it with a new map. Rows whose prefab
	/// fails to load are left out, and a repeated building ID makes Add throw.
	/// </summary>
	public static Dictionary<BuildingType ,GameObject> cityBuildingDict;

		public int RowLength = 4;
	int x = -234;
	int y = 20;
	int index = 10;

	void Awake ()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (3300), 0, false);

		cityBuildingDict = new Dictionary<BuildingType, GameObject> ();
		for (int i = 0; i < ExlDataMgr.Building.GetRowCount (); i++) {
			ExlRow row = ExlDataMgr.Building.GetRowByIndex (i);
			int bidingId = int.Parse (row.GetRowField (ExlField_Building.BuildingID).ToString ());		
			string prefabName = (string)(row.GetRowField (ExlField_Building.Prefabs));
			var ge = Resources.Load (prefabName) as GameObject;
			if (ge != null) {
				cityBuildingDict.Add ((BuildingType)bidingId, ge);
			}
		}
	}

	void Start ()
	{
		InitItem ();

	}

	void OnEnable ()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (3300), 0, false);
	}

	//初始化Item
	void InitItem ()
	{
		GameObject addRowRef = GameAssetCache.LoadPrefab ("Prefabs/More/MoreRowLine", false, true, true) as GameObject;
		GameObject itemRef = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/More/FunctionItem", false, true, true) as GameObject;

		GameObject obj;

		List<ExlRow> moreList = new List<ExlRow> ();
		int ST = 1;

		ST = 2;
		GameDebug.Log ("============== MoreUI  ShowType==========="+ST,"MyDebug=");

		for (int i = 0; i < ExlDataMgr.More.GetRowCount(); i++) {

			ExlRow row = ExlDataMgr.More.GetRowByIndex(i);

			if (row != null) {
				if (((int)row.GetRowField (ExlField_More.ShowType) == 1)||((int)row.GetRowField (ExlField_More.ShowType) == ST)) {
					moreList.Add (ExlDataMgr.More.GetRowByIndex (i));
				}
			}
		}

		List<ExlRow> SortList = new List<ExlRow> ();
		SortList = SortBySortID (moreList);

		// This is ceiling division: 10 entries with RowLength 4 give 3 grid rows, filled with 4, 4
		// and 2 cells.
		int count = SortList.Count % RowLength != 0 ? SortList.Count / RowLength + 1 : SortList.Count / RowLength;
		for (int i = 0; i < count; i++) {
			obj = NGUITools.AddChild (table.gameObject, addRowRef);
			SetRowName (obj);
			// x restarts for each grid row, and SetPostion adds 156 per cell, so four cells sit at
			// -234, -78, 78 and 234.
			x = -234;
			y = 20;
			for (int j = 0; j < RowLength; j++) {
				if (SortList.Count == 0)
					break;	
				if (SortList [0] == null)
					continue;

				SetPostion (NGUITools.AddChild (obj, itemRef)).GetComponent<SetItemValue> ().Init (SortList [0]);
				// Cells take entries from the front of the sorted list, so the last grid row may
				// be short.
				SortList.RemoveAt (0);
			}
		}

		Invoke("RefreshTable",0.07f);
	}

	private void RefreshTable(){

		table.Reposition();
		PanelScrollView.RestrictWithinBounds (true);
		PanelScrollView.ResetClipping ();
	}

	/// <summary>
	/// Orders the rows by the integer value of their Sort field. Ties keep their filtered order,
	/// and int.Parse throws on a non-integer value.
	/// </summary>
	private List<ExlRow> SortBySortID (List<ExlRow> rows)
	{
		List<ExlRow> sortList = new List<ExlRow> ();

		var queryResult = from item in rows
			orderby int.Parse (item.GetRowField (ExlField_More.Sort).ToString ())
			select item;

		foreach (var item in queryResult) {

			sortList.Add (item);
		}

		return sortList;
	}

	GameObject SetPostion (GameObject obj)
	{
		obj.transform.localPosition = new Vector3 (x, y);
		x += 156;

		return obj;
	}

	void SetRowName (GameObject obj)
	{
		// Numbering from 10 gives the names row10, row11 and so on, which sort by name in creation
		// order up to row99.
		obj.name = "row" + index;
		++index;
	}
}
