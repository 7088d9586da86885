/*
 * Builds a vertical list of information rows under the Objs parent, one row per call, by
 * instantiating row prefabs that are loaded once and cached by Resources path. Each public Set
 * method loads its layout through GetPrefab, adds it as a child of Objs, fills its UILabels in
 * hierarchy order and can swap one background sprite. Every method then calls SetDragObj, which
 * names and stacks the row below the previous one. Rows appear top to bottom in the order the Set
 * methods are called.
 */
using System.Collections.Generic;

using UnityEngine;


public class BuildingInfoUI : MonoBehaviour
{
	/// <summary>
	/// Resources paths of the row layouts, passed to GetPrefab as both load path and cache key.
	/// </summary>
	public const string InfoTitle = "Prefabs/InformationUI/InfoTitle";
	public const string InfoKeyLabelOneCenter = "Prefabs/InformationUI/InfoKeyLabelOneCenter";
	public const string InfoKeyLabelTwoCenter = "Prefabs/InformationUI/InfoKeyLabelTwoCenter";
	public const string InfoValueLabelOneCenter = "Prefabs/InformationUI/InfoValueLabelOneCenter";
	public const string InfoValueLabelOneLeft = "Prefabs/InformationUI/InfoValueLabelOneLeft";
	public const string InfoValueLabelOneResizeHeight = "Prefabs/InformationUI/InfoValueLabelOneResizeHeight";
	public const string InfoValueLabelTwoCenter = "Prefabs/InformationUI/InfoValueLabelTwoCenter";
	public const string InfoValueLableTwoBgTwoLevel = "Prefabs/InformationUI/InfoValueLableTwoBgTwoLevel";
	public const string InfoValueLabelTwoLevel = "Prefabs/InformationUI/InfoValueLabelTwoLevel";
	public const string InfoValueLabelTwoLevelAndDesResize = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResize";
	public const string InfoValueLabelThreeCenter = "Prefabs/InformationUI/InfoValueLabelThreeCenter";
	public const string InfoValueLabelFourCenter = "Prefabs/InformationUI/InfoValueLabelFourCenter";
	public const string InfoValueLabelTwoColumn = "Prefabs/InformationUI/InfoValueLabelTwoColumn";
    public const string InfoValueLabelTwoLevelAndDesResizeHeight = "Prefabs/InformationUI/InfoValueLabelTwoLevelAndDesResizeHeight";

	/// <summary>
	/// Parent that every row is added under. It must be assigned before any Set method is called.
	/// </summary>
	public GameObject Objs;

	/// <summary>
	/// Count of rows added so far. SetDragObj uses it for both the row name and the vertical
	/// offset.
	/// </summary>
	private int index = 0;
	/// <summary>
	/// Prefabs keyed by their Resources path, so each layout is loaded from GameAssetCache once per
	/// component.
	/// </summary>
	private Dictionary<string, GameObject> cachedItemPrefabList = new Dictionary<string, GameObject>();

	/// <summary>
	/// Returns the cached prefab for a path. On a miss it loads it and stores whatever LoadPrefab
	/// returned under that path.
	/// </summary>
	private GameObject GetPrefab(string name)
	{
		GameObject prefab = null;
		if (cachedItemPrefabList.TryGetValue(name, out prefab))
		{
			return prefab;
		}
		prefab = GameAssetCache.LoadPrefab(name) as GameObject;
		cachedItemPrefabList.Add(name, prefab);
		return prefab;
	}

	/// <summary>
	/// Names the row and places it 30 units below the one before it. The first call gives InfoItem0
	/// at y 0, and the third gives InfoItem2 at y -60.
	/// </summary>
	private void SetDragObj(GameObject go)
	{
		go.name = "InfoItem" + index;
		index++;
		// index has already been incremented, so index - 1 is this row's zero-based slot.
		go.transform.localPosition = new Vector3(0, (index - 1) * -30);
	}

	/// <summary>
	/// Adds a single-label key row, using the first UILabel found in the prefab's hierarchy.
	/// </summary>
	public void SetInfoKeyLabelOneCenter(string keyName)
	{
		var prefab = GetPrefab(InfoKeyLabelOneCenter);
		var go = NGUITools.AddChild(Objs, prefab);
		var infoLabel = go.GetComponentInChildren<UILabel>();
		infoLabel.text = keyName;
		SetDragObj(go);
	}
	
	public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2, bool ChangeBg = false)
	{
		var prefab = GetPrefab(InfoValueLabelThreeCenter);
		var go = NGUITools.AddChild(Objs, prefab);
		// GetComponentsInChildren returns labels in hierarchy order, so val0 to val2 fill the
		// first three labels. The prefab needs at least three or the indexing throws.
		var valueList = go.GetComponentsInChildren<UILabel>();
		valueList[0].text = val0;
		valueList[1].text = val1;
		valueList[2].text = val2;

		if(ChangeBg)
		{
			UISprite[] spriteList = go.GetComponentsInChildren<UISprite>();
			// The sprite swap runs only when at least four sprites exist, and it changes the third
			// one in hierarchy order.
			if(spriteList.Length>=4)
			{
				spriteList[2].spriteName = "TY-tanchu(biaoge)02";
			}
		}
		SetDragObj(go);
	}

	public void SetInfoValueLabelTwoLevel(string val0, string val1)
	{
		var prefab = GetPrefab(InfoValueLabelTwoLevel);
		var go = NGUITools.AddChild(Objs, prefab);
		var valueList = go.GetComponentsInChildren<UILabel>();
		valueList[0].text = val0;
		valueList[1].text = val1;
		SetDragObj(go);
	}

	public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3, bool ChangeBg = false)
	{
		var prefab = GetPrefab(InfoValueLabelFourCenter);
		var go = NGUITools.AddChild(Objs, prefab);
		// val0 to val3 go to the first four labels in hierarchy order.
		var valueList = go.GetComponentsInChildren<UILabel>();
		valueList[0].text = val0;
		valueList[1].text = val1;
		valueList[2].text = val2;
		valueList[3].text = val3;
		if (ChangeBg)
		{
			UISprite[] spriteList = go.GetComponentsInChildren<UISprite>();
			// Needs at least five sprites, and this layout changes the first sprite rather than
			// the third.
			if (spriteList.Length >= 5)
			{
				spriteList[0].spriteName = "TY-tanchu(biaoge)02";
			}
		}
		SetDragObj(go);
	}
	
	/// <summary>
	/// Two-value row; ChangeBg replaces the third sprite when at least three exist, which callers
	/// use to mark one row.
	/// </summary>
	public void SetInfoValueLabelTwoCenter(string val0, string val1, bool ChangeBg = false)
	{
		var prefab = GetPrefab(InfoValueLabelTwoCenter);
		var go = NGUITools.AddChild(Objs, prefab);
		var valueList = go.GetComponentsInChildren<UILabel>();

		valueList[0].text = val0;
		valueList[1].text = val1;
		if(ChangeBg)
		{
			UISprite[] spriteList = go.GetComponentsInChildren<UISprite>();
			if(spriteList.Length>=3)
			{
				spriteList[2].spriteName = "TY-tanchu(biaoge)02";
			}
		}

		SetDragObj(go);
	}
}
