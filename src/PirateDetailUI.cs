/*
 * Fills the pirate detail window from one PirateData table row: carrier name, level and quality
 * colour, HP text, three plane slots and every ship slot. It closes through WorldUIMain.
 */
using UnityEngine;

public class PirateDetailUI : MonoBehaviour
{
    public UILabel ACName;
    public UISlider ACBlood;

    public UILabel BloodLabel;
    public DockSelectACPlaneList[] Planes;
    public DockFormationShip[] Ships;


    public void InitPirateDetailUI(ExlRow line)
    {
        // CV_Command becomes the ship count of every filled ship slot.
        int num = (int)line.GetRowField(ExlField_PirateData.CV_Command);
        SetACDetail((int)line.GetRowField(ExlField_PirateData.CV_LV),
            (int)line.GetRowField(ExlField_PirateData.CV_ID), num);
        BloodLabel.text = GameCoinUtil.ToQianFenHaoString((int)line.GetRowField(ExlField_PirateData.CV_HP));
        // The planes read Cell[0] to Cell[2], paired with Level1 to Level3.
        Planes[0].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[0]), (int)line.GetRowField(ExlField_PirateData.Level1));
        Planes[1].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[1]), (int)line.GetRowField(ExlField_PirateData.Level2));
        Planes[2].InitPlaneInPirate((int)line.GetRowField(ExlField_PirateData.Cell[2]), (int)line.GetRowField(ExlField_PirateData.Level3));
        for (int i = 0; i < Ships.Length; ++i)
        {
            // GridID is 1-based, so grid 1 reads Cell[0]; an id of -1 marks an empty slot with
            // zero ships.
            Ships[i].ShipId = (int)line.GetRowField(ExlField_PirateData.Cell[Ships[i].GridID - 1]);
            if (Ships[i].ShipId == -1)
            {
                Ships[i].ShipNum = 0;
            }
            else
            {
                Ships[i].ShipNum = num;
            }
            Ships[i].InitWarShipDetail(true);
        }
    }

    private void SetACDetail(int level, int ACID, int Commond)
    {
        ExlRow line = ExlDataMgr.CVData.GetRowById(ACID);
        ACName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString()) + " " + ExlDataMgr.GetText(2000051) + level;
        ACName.color = Game.DockMgr.GetQualityColor((int)line.GetRowField(ExlField_CVData.CVQuality));
        int Quality1 = (int)line.GetRowField(ExlField_CVData.CVQuality);
        // The health bar is always shown full; only BloodLabel carries the number.
        ACBlood.value = 1f;
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindows(this.gameObject);
    }
}
