/*
 * One row of the ship picker: shows a ship type's name, icon and id-based colours, and lets the
 * player choose a count with a slider or +/- buttons, capped at the smaller of the command limit
 * and the ships available. SliderChanged turns the slider into a count and updates both labels;
 * from its second call on it first asks the parent DockChooseShip to zero the other rows.
 * ClickOkBtn writes the count into the formation grid and closes the window.
 */
using UnityEngine;

public class DockChooseShipList : MonoBehaviour
{
    public UISprite CVPinZhiDi;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;

    public UISlider NumSlider;
    public UILabel AllShipLabel;
    public UILabel ChooseShipLabel;
    public UITexture ShipIcon;
    public UILabel ShipName;
    [HideInInspector]
    public int ShipID;

    private int GridID;

    private DockChooseShip ChooseShip;

    public int ChooseNum;

    private int AllCanChoose;

    private Color RedBg = new Color(70.0f / 255.0f, 40.0f / 255.0f, 30.0f / 255.0f);
    private Color RedLine = new Color(1, 120.0f / 255.0f, 120.0f / 255.0f);
    private Color GreenBg = new Color(30.0f / 255.0f, 70.0f / 255.0f, 20.0f / 255.0f);
    private Color GreenLine = new Color(80.0f / 255.0f, 10.0f, 50.0f / 255.0f);
    private Color YellowBg = new Color(110.0f / 255.0f, 90.0f / 255.0f, 20.0f / 255.0f);
    private Color YelloLine = new Color(1, 240.0f / 255.0f, 130.0f / 255.0f);

    /// <summary>
    /// False until SliderChanged has run once, so the first change on this row does not reset the
    /// other rows.
    /// </summary>
    private bool ResetOther;

    [HideInInspector]
    public int AllShip ;
    private DockFormationInfo Formationinfo;
    public void InitDockChooseShipList(ExlRow line, DockFormationInfo formationship, int gridid, int commond, int ChooseNum, DockChooseShip chooseship,DockFormationInfo Formationinfo)
    {
        ShipID = (int)line.GetRowField(ExlField_Ship.ShipId);
        ShipName.text = ExlField_Ship.GetShipName(ShipID);
        ChooseShip = chooseship;
        GridID = gridid;
        this.ChooseNum = ChooseNum;
        this.Formationinfo = Formationinfo;
        AllShip = Formationinfo.GetAllNumByID(ShipID,gridid,false);
       
        ShipIcon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_Ship.Res).ToString());
        // AllCanChoose is the smaller of AllShip and commond; 500 available with a command of 300
        // gives 300.
        if (AllShip > commond)
        {
            AllCanChoose = commond;
        }
        else
        {
            AllCanChoose = AllShip;
        }

        // The slider is only set when both values are non-zero, which also avoids dividing by
        // zero.
        if (AllCanChoose != 0&&ChooseNum!=0)
        {
            NumSlider.value = ChooseNum * 1.0f / AllCanChoose;
        }
        SetColor(ShipID);
    }
    void SetColor(int num)
    {
        
        // Colour by ShipID mod 3: 1 red, 2 green, 0 yellow; id 7 gives red.
        switch (num%3)
        {
            case 1: CVPinZhiDi.color = RedBg;
                CVPinZhiBgXiao1.color = RedLine;
                CVPinZhiBgXiao2.color = RedLine;
                break;
            case 2:
                CVPinZhiDi.color= GreenBg;
                CVPinZhiBgXiao1.color = GreenLine;
                CVPinZhiBgXiao2.color = GreenLine;
            break;
            case 0:
                CVPinZhiDi.color = YellowBg;
                CVPinZhiBgXiao1.color = YelloLine;
                CVPinZhiBgXiao2.color = YelloLine;
                break;
              
        }
    }
    public void SliderChanged()
    {//改值立刻改变显示
        if (ResetOther)
        {
            ChooseShip.ResetOtherNum(ShipID);
        }
        
        // The slider fraction scaled to the cap and rounded; 0.5 with a cap of 300 gives 150, and
        // the total label shows the 350 left of 500.
        ChooseNum = Mathf.RoundToInt(NumSlider.value*AllCanChoose);
        ChooseShipLabel.text = GameCoinUtil.ToQianFenHaoString( ChooseNum);
        AllShipLabel.text ="+"+ GameCoinUtil.ToQianFenHaoString(AllShip - ChooseNum);
        ResetOther = true;
    }

    public void ClickAdd()
    {
        ChooseNum += 1;
        // When the count hits the cap it is clamped and the slider is left where it is.
        if (ChooseNum > AllCanChoose)
        {
            ChooseNum = AllCanChoose;
        }
        else if(ChooseNum !=0)
        {
            NumSlider.value = ChooseNum * 1.0f / AllCanChoose;
        }
        else
        {
            // Reached only when the count is 0 after the increment.
            NumSlider.value = 0;
        }
    }

    public void ClickCut()
    {
        ChooseNum -= 1;
        // A count below zero is clamped to 0; the AllCanChoose check avoids dividing by zero.
        if (ChooseNum < 0)
        {
            ChooseNum = 0;
        }
        else if(AllCanChoose !=0)
        {
            NumSlider.value = ChooseNum * 1.0f / AllCanChoose;
        }
    }

    public void ClickOkBtn()
    {
        // The count is added to the grid first, then ClickAddOK runs, then the window closes.
        Formationinfo.AddShipList(GridID, ShipID, ChooseNum,true);
        Formationinfo.ClickAddOK();
        WorldUIMain.Instance.CloseWindows(null);
    }

}
