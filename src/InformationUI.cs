using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The information window of a building: a heading, a description, a table made of rows added
/// one under the other (a section key, then value rows of two to four columns; the row of the
/// player's own level is highlighted) and a note at the bottom. The rows come from the
/// BuildingInfoUI row prefabs; a row is as high as its widget, 30 when it has none.
/// </summary>
public class InformationUI : MonoBehaviour
{
    public const int RowHeight = 30;
    public const string HighlightSprite = "TY-tanchu(biaoge)02";

    public UILabel HeadingLab;
    public UILabel TitleLab;
    public UILabel DesBottomLab;
    public GameObject Objs;

    /// <summary>
    /// The table's column count (InfoTitleType) and, for the barracks, that its columns name
    /// troops.
    /// </summary>
    public int TitleType;
    public bool TroopTitle;
    /// <summary>
    /// The level of the highlighted row; 0 for none.
    /// </summary>
    public int SelfLevel;

    private List<GameObject> rows = new List<GameObject>();
    private bool repositionPending;

    /// <summary>
    /// The close button: the window closes.
    /// </summary>
    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }

    /// <summary>
    /// The heading and the title show only once they are set.
    /// </summary>
    public void SetInfoHeading(string heading)
    {
        HeadingLab.text = heading;
        HeadingLab.gameObject.SetActive(true);
    }

    public void SetInfoTitle(string title)
    {
        TitleLab.text = title;
        TitleLab.gameObject.SetActive(true);
    }

    public void SetDesBottom(string text)
    {
        DesBottomLab.text = text;
    }

    /// <summary>
    /// The table's header: the level column and up to three value columns.
    /// </summary>
    public void SetTitle(int titleType, string levelTitle, string title1, string title2, string title3, bool troopTitle)
    {
        TitleType = titleType;
        TroopTitle = troopTitle;
        GameObject row = AddRow(BuildingInfoUI.InfoTitle);
        row.GetComponent<InfoTitleItem>().InitTitle(levelTitle, title1, title2, title3);
    }

    /// <summary>
    /// A section key over the rows that follow.
    /// </summary>
    public void SetInfoKeyLabelOneCenter(string key)
    {
        AddRow(BuildingInfoUI.InfoKeyLabelOneCenter).GetComponentInChildren<UILabel>().text = key;
    }

    /// <summary>
    /// A row of two columns. isSelf highlights it as the player's level (level); scrollTo brings
    /// it to the top of the table.
    /// </summary>
    public void SetInfoValueLabelTwoCenter(string val0, string val1, bool isSelf = false, bool scrollTo = false, int level = 0)
    {
        AddValueRow(BuildingInfoUI.InfoValueLabelTwoCenter, new string[] { val0, val1 }, isSelf, scrollTo, level);
    }

    public void SetInfoValueLabelThreeCenter(string val0, string val1, string val2, bool isSelf = false, bool scrollTo = false, int level = 0)
    {
        AddValueRow(BuildingInfoUI.InfoValueLabelThreeCenter, new string[] { val0, val1, val2 }, isSelf, scrollTo, level);
    }

    /// <summary>
    /// A row of the radar's table: three columns, the last a longer text.
    /// </summary>
    public void SetInfoValueLabelRadarThreeCenter(string val0, string val1, string val2, bool isSelf = false, bool scrollTo = false, int level = 0)
    {
        AddValueRow(BuildingInfoUI.InfoValueLabelThreeCenter, new string[] { val0, val1, val2 }, isSelf, scrollTo, level);
    }

    public void SetInfoValueLabelFourCenter(string val0, string val1, string val2, string val3, bool isSelf = false, bool scrollTo = false, int level = 0)
    {
        AddValueRow(BuildingInfoUI.InfoValueLabelFourCenter, new string[] { val0, val1, val2, val3 }, isSelf, scrollTo, level);
    }

    /// <summary>
    /// A row of a level (or level band) and a description whose height follows the text; with
    /// isHeader it is the table's header row.
    /// </summary>
    public void SetInfoValueLableTwoLevelAndDesResizeHeight(string level, string description, bool isSelf, bool isHeader)
    {
        GameObject row = AddRow(BuildingInfoUI.InfoValueLabelTwoLevelAndDesResizeHeight);
        UILabel[] labels = row.GetComponentsInChildren<UILabel>();
        labels[0].text = level;
        labels[1].text = description;
        if (isSelf && !isHeader)
        {
            Highlight(row);
        }
    }

    /// <summary>
    /// Lays the rows out again on the next frame, once their heights are known.
    /// </summary>
    public void Repositionlater()
    {
        repositionPending = true;
    }

    private void LateUpdate()
    {
        if (repositionPending)
        {
            repositionPending = false;
            Reposition();
        }
    }

    private void AddValueRow(string prefab, string[] values, bool isSelf, bool scrollTo, int level)
    {
        GameObject row = AddRow(prefab);
        UILabel[] labels = row.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < values.Length && i < labels.Length; i++)
        {
            labels[i].text = values[i];
        }
        if (isSelf)
        {
            SelfLevel = level;
            Highlight(row);
        }
        if (scrollTo)
        {
            Vector3 at = Objs.transform.localPosition;
            Objs.transform.localPosition = new Vector3(at.x, -row.transform.localPosition.y, at.z);
        }
    }

    private GameObject AddRow(string prefab)
    {
        GameObject row = NGUITools.AddChild(Objs, (GameObject)GameAssetCache.LoadPrefab(prefab));
        row.name = "InfoItem" + rows.Count;
        rows.Add(row);
        Reposition();
        return row;
    }

    private static void Highlight(GameObject row)
    {
        UISprite bg = row.GetComponentInChildren<UISprite>();
        if (bg != null)
        {
            bg.spriteName = HighlightSprite;
        }
    }

    private void Reposition()
    {
        float y = 0f;
        foreach (GameObject row in rows)
        {
            row.transform.localPosition = new Vector3(0f, y, 0f);
            UIWidget widget = row.GetComponent<UIWidget>();
            y -= widget != null && widget.height > 0 ? widget.height : RowHeight;
        }
    }
}
