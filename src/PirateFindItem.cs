/*
 * Shows one wanted-pirate slot in the search list: its slot number, pirate name, level, icon and
 * distance from the player. InitPirateFindItem picks the slot's pirate id and decodes it, and
 * RefreshUnit supplies the map unit used for the distance and for GoToPirate's camera jump.
 * Holding the item still for half a second calls back into the owning PirateFindUI to open the
 * editor for this slot.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class PirateFindItem : MonoBehaviour
{
    [HideInInspector]
    public int Index = 0;
    [HideInInspector]
    public int PirateFindId = 0;
    [HideInInspector]
    public int FindPirateLevel = 0;
    public UISprite Numspr;
    public UITexture PirateIcon;
    public UILabel Lv;
    public UILabel Title;
    public UILabel Dis;
    [HideInInspector]
    public int num;
    [HideInInspector]
    public int count;
    WorldUnit unit;
    public static WorldUnit GuideUnit;

    bool StartCount;
    float CountDown;
    int CVBaseLv;

    float y;

    PirateFindUI FindUI;

    public void InitPirateFindItem(PirateFindUI findui, int numcount)
    {
        count = 0;
        Index = 0;
        PirateFindId = 0;
        FindPirateLevel = 0;
        num = 0;

        FindUI = findui;
        Index = numcount;

        Numspr.spriteName = "TY-biandui_" + (Index + 1);
        CVBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);

        Dis.text = string.Empty;
        // Below the level from config row 109 the slot shows a default pirate; otherwise the
        // manager's wanted entry is used, and slots past its list fall back to the value of
        // GetPirateMiniLv(1) as the id.
        if (CVBaseLv < int.Parse(ExlField_GameConfig.GetArg1(109)))
        {
            PirateFindId = ExlField_WantedByDefault.GetPirateID(Index + 1);
        }
        else if (Game.PirateMgr.WantedPirate.Count > Index)
        {
            PirateFindId = Game.PirateMgr.GetPirateIdByKey(Index + 1);
            // count is how many earlier slots want the same id, so duplicates can be told apart:
            // if slots 1 and 3 both hold id 44, slot 3 gets count 1.
            for (int i = 0; i < Index; i++)
            {
                if (Game.PirateMgr.GetPirateIdByKey(i + 1) == PirateFindId)
                {
                    count++;
                }
            }
        }
        else
        {
            PirateFindId = ExlField_WantedPirate.GetPirateMiniLv(1);
        }
        ExlRow rowData = ExlDataMgr.PirateData.GetRowById(PirateFindId);
        if (rowData != null)
        {
            // Ids run in blocks of 21 levels per type: id 44 gives level 2 and num 2, while id 42
            // leaves remainder 0, so level 21 and num 1.
            FindPirateLevel = PirateFindId % 21;
            if (FindPirateLevel == 0)
            {
                FindPirateLevel = 21;
            }
            num = (PirateFindId - 1) / 21;
            Lv.text = ExlDataMgr.GetText(2147) + FindPirateLevel;
            Title.text = ExlDataMgr.GetTranslation(rowData.GetRowField(ExlField_PirateData.SceneShow).ToString());
            PirateIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_WorldBuilding.GetPirateRes(FindPirateLevel, num));
            PirateIcon.MakePixelPerfect();
        }

    }

    public void RefreshUnit(WorldUnit newunit)
    {
        unit = newunit;
        // GuideUnit is static and shared by every item, so it holds the unit from the most recent
        // call on any item.
        GuideUnit = newunit;

        // Without a unit with positive coordinates, Dis keeps the empty text set in
        // InitPirateFindItem.
        if (unit == null || unit.x <= 0 || unit.y <= 0)
        {           
            return;
        }

        WorldUnit selfunit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        Dis.text = ExlDataMgr.GetText(2000231) + World.GetDistance(unit.x, unit.y, selfunit.x, selfunit.y);
    }

    void Update()
    {
        if (StartCount)
        {
            // Any movement of the item, such as a scroll drag, cancels the hold so scrolling does
            // not open the editor.
            if (y != transform.position.y)
            {
                StartCount = false;
                CountDown = 0;
                return;
            }
            CountDown += RealTime.deltaTime;
            if (CountDown > 0.5)
            {
                EditPirateTarget();
                StartCount = false;
                CountDown = 0;
            }
        }
    }

    public void ClickDown()
    {
        // Below CVBase level 8 a press starts no hold.
        if (CVBaseLv < 8)
        {
            return;
        }
        StartCount = true;
        y = transform.position.y;
    }

    public void GoToPirate()
    {
        Game.C2CGuide();
        // Outside the world view the panels close and the scene switches; the jump to the unit
        // happens only when already in the world.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        else
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            if(unit == null || unit.x == 0 || unit.y == 0)
            {
                GameDebug.Log("没有找到通缉的海盗基地", "MyDebug=");
                return;
            }
            World.Instance.GotoPositionByUnit(unit.x, unit.y, false, false);
            WorldLandData li = World.Instance.GetWorldLandData(unit.x, unit.y);
            if (li != null && li.worldLandObj != null)
            {
                li.worldLandObj.SetBlinkEffect(unit.x, unit.y);
            }
        }
    }

    void EditPirateTarget()
    {
        if (FindUI != null)
        {
            FindUI.AddPirateFindEditUI(Index);
        }
    }
}
