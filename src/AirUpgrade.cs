/*
 * Builds the level-up panel for one plane. InitAirUpgrade finds the PlaneLevel row for the plane's
 * type and current level, fills the uranium cost and the material slots, and derives from those
 * slots the experience one upgrade adds and how many upgrades the materials allow, which drive the
 * two experience bars. ClickUPBtn sends the level-up request behind a loading overlay, and the
 * next InitAirUpgrade call closes that overlay. Item updates rebuild the panel through freshPanel
 * using the stored plane and row.
 */
using UnityEngine;

public class AirUpgrade : MonoBehaviour
{
    public UILabel UpOilLa;

    public UISprite UpOilBg;

    public UISlider ExpSlider;

    public UISlider NextExpSlider;

    public GameObject FullExp;

    public UIButton UPbtn;

    public UILabel UpBtnLevel;

    public AirUpgradeMaterItem[] MaterItem;

    public GameObject Effect;

    private ExlRow AirRow;

    private net_pb.PBItem airItem;

    private int MaxLevel;

    private int MaxExp;

    private int ExpOnce;

    /// <summary>
    /// Count of level-up requests sent by ClickUPBtn that have not yet been followed by a redraw.
    /// Each InitAirUpgrade call lowers it by one, down to 0.
    /// </summary>
    private int ClickBtn;

    private int _NeedUra;

    private int costGold;

    private ExlRow planeLevelTemp;

    /// <summary>
    /// Smallest Times across all material slots, that is, how many level-ups the owned materials
    /// cover. ClickUPBtn opens the item window when it is 0 or less.
    /// </summary>
    private int times;

    private static bool isCok = true;

    private void OnEnable()
    {
        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(freshPanel);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(freshPanel);
    }
	
	public void freshPanel(int num)
	{
		InitAirUpgrade(airItem, AirRow);
	}

    /// <summary>
    /// Runs both as first setup and as the redraw after a level-up, so it first closes the loading
    /// overlay opened by ClickUPBtn.
    /// </summary>
    public void InitAirUpgrade(net_pb.PBItem airItem, ExlRow AirRow)
    {
        LittleLoading.Close();

        if (ClickBtn > 0)
        {
            ClickBtn--;
        }

        this.airItem = airItem;

        this.AirRow = AirRow;

        MaxLevel = (int)AirRow.GetRowField(ExlField_AirPlane.Level_Max);

        int Type = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneType);

        int PlaneLevelCount = ExlDataMgr.PlaneLevel.GetRowCount();

        ExlRow currrow = null;

        // The loop keeps scanning after a hit, so if several PlaneLevel rows share the level and
        // type, the last one wins.
        for (int i = 0; i < PlaneLevelCount; i++)
        {
            ExlRow row = ExlDataMgr.PlaneLevel.GetRowByIndex(i);

            if ((int)row.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airItem.plane.level && (int)row.GetRowField(ExlField_PlaneLevel.PlaneType) == Type)
            {
                currrow = row;
            }
        }

        // If no row matches, the method returns before updating anything, so earlier values stay
        // on screen.
        if (currrow == null)
        {
            return;
        }

        // Need_Material and Material_Num are comma lists matched by index. Only as many entries as
        // there are MaterItem slots are used.
        string temp = currrow.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
        string temp2 = currrow.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();

        string[] Material = temp.Split(',');
        string[] Material2 = temp2.Split(',');


        planeLevelTemp = currrow;

        int tempOil = (int)currrow.GetRowField(ExlField_PlaneLevel.NeedUranium);

        if (tempOil < 0)
        {
            UpOilLa.text = "0";
        }
        else
        {
            UpOilLa.text = GameCoinUtil.ToQianFenHaoString(tempOil);
        }

        for (int i = 0; i < Material.Length; i++)
        {
            if (i < MaterItem.Length)
            {
                MaterItem[i].InitAirUpgradeMaterItem(int.Parse(Material[i]), int.Parse(Material2[i]));
            }
        }

        // ExpOnce sums Exp over every slot, including slots not re-initialized this pass, which
        // keep their previous values. MaterItem must have at least one slot.
        ExpOnce = 0;

        times = MaterItem[0].Times;

        for (int i = 0; i < MaterItem.Length; i++)
        {
            ExpOnce += MaterItem[i].Exp;
            if (MaterItem[i].Times < times)
            {
                times = MaterItem[i].Times;
            }
        }

        // Example: GetPlaneExp of 500 and a PlaneLevel field of 2 give MaxExp 1000. With exp 200
        // and ExpOnce 300, ExpSlider is 0.2 and NextExpSlider previews 0.5.
        MaxExp = ExlField_PlaneLevel.GetPlaneExp(airItem.plane.level) * (int)AirRow.GetRowField(ExlField_AirPlane.PlaneLevel);

        if (times <= 0)
        {
            SetBtn(true);

            isCok = false;

            NextExpSlider.value = 0;
        }
        else
        {
            SetBtn(true);

            NextExpSlider.value = (float)(airItem.plane.exp + ExpOnce) / MaxExp;
        }

        // Max level disables the button, but a uranium shortfall checked afterwards enables it
        // again, since ClickUPBtn handles that case with the purchase prompt.
        if (airItem.plane.level >= (int)AirRow.GetRowField(ExlField_AirPlane.Level_Max))
        {
            SetBtn(false);
        }
        if (Singleton<Game>.Instance.ClientRoleInfo.uranium < tempOil)
        {
            SetBtn(true);

            // The colour is set after SetBtn because SetBtn resets UpOilLa to white.
            UpOilLa.color = new Color(255f / 255, 83f / 255, 83f / 255, 255f);
        }

        ExpSlider.value = (float)airItem.plane.exp / MaxExp;

        if (MaxLevel <= airItem.plane.level)
        {
            FullExp.SetActive(true);
        }
        else
        {
            FullExp.SetActive(false);
        }
    }

    private void PlayEffect()
    {
        Effect.SetActive(true);
    }

    private void SetBtn(bool temp)
    {
        if (temp)
        {
            UPbtn.isEnabled = true;
            UpBtnLevel.color = new Color(1, 1, 1, 255);
            UpOilLa.color = new Color(1, 1, 1, 255);
            UpOilBg.color = new Color(1, 1, 1, 255);
        }
        else
        {
            UPbtn.isEnabled = false;
            UpBtnLevel.color = Color.gray;
            UpOilLa.color = Color.gray;
            UpOilBg.color = Color.gray;
        }
    }

    /// <summary>
    /// Static check: false for an unknown plane, max level, a null level row, or missing materials
    /// or fuel. If no level row matches, it returns false.
    /// </summary>
    public static bool CanUpgraade(net_pb.PBItem airitem)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(airitem.plane.plane_id);

        if (row != null)
        {
            int MaxLevel = (int)row.GetRowField(ExlField_AirPlane.Level_Max);

            int Type = (int)row.GetRowField(ExlField_AirPlane.PlaneType);

            string temp = null, temp2 = null;

            int Oil = 0;

            if(MaxLevel <= airitem.plane.level)
            {
                return false;
            }

                int PlaneLevelCount = ExlDataMgr.PlaneLevel.GetRowCount();

                for (int i = 0; i < PlaneLevelCount; i++)
                {
                    ExlRow currrow = ExlDataMgr.PlaneLevel.GetRowByIndex(i);

                    if (currrow == null)
                    {
                        return false;
                    }

                    if ((int)currrow.GetRowField(ExlField_PlaneLevel.PlaneLevel) == airitem.plane.level && (int)currrow.GetRowField(ExlField_PlaneLevel.PlaneType) == Type)
                    {
                        temp = currrow.GetRowField(ExlField_PlaneLevel.Need_Material).ToString();
                        temp2 = currrow.GetRowField(ExlField_PlaneLevel.Material_Num).ToString();
                        Oil = (int)currrow.GetRowField(ExlField_PlaneLevel.NeedUranium);
                    }
                }

                if (temp == null || temp2 == null)
                {
                    return false;
                }

                string[] Material = temp.Split(',');
                string[] Counts = temp2.Split(',');

                for (int i = 0; i < Material.Length; i++)
                {
                    if (Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(Material[i])) < int.Parse(Counts[i]) || (int)Singleton<Game>.Instance.ClientRoleInfo.uranium < Oil)
                    {                        
                        return false;
                    }
                }

            return true;
        }

        return false;
    }

    public void ClickUPBtn()
    {
        // Max level with a full bar pushes message -19207 and ends the current guide step instead
        // of sending a request.
        if (MaxLevel <= airItem.plane.level && ExpSlider.value >= 1)
        {
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19207);

            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
            return;
        }

        if (times <= 0)
        {
            // Without enough materials for one level-up, the ItemCommon window opens with 40 and
            // no request is sent.
            GameObject currItemGo = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon", 0);

            if (currItemGo == null)
            {
                return;
            }

            ItemCommon currItem = currItemGo.GetComponent<ItemCommon>();

            currItem.InitItemCommon(40);

            return;
        }

        int Oil = (int)planeLevelTemp.GetRowField(ExlField_PlaneLevel.NeedUranium);

        costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, Oil - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium);

        // Missing uranium opens the gold purchase prompt. BuyRes rechecks gold before sending the
        // request.
        if (Oil > (int)Singleton<Game>.Instance.ClientRoleInfo.uranium)
        {//石油不足
            var MessageCase = new MessageCase();

            MessageCase.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes);

            return;
        }

        // The counter and overlay are set before the request. InitAirUpgrade undoes both on the
        // next redraw, for example one triggered by ItemUpdate.
        ClickBtn++;

        LittleLoading.Open(3f);

        GameSendMsg.C2SPlaneLevelUp(airItem.plane.produce_id);

        Game.C2CGuide();

    }
    /// <summary>
    /// Callback from the uranium purchase prompt. With enough gold it sends the level-up and closes
    /// the current UI window, and otherwise it pushes message -10100.
    /// </summary>
    public void BuyRes(object obj)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
        {
            GameSendMsg.C2SPlaneLevelUp(airItem.plane.produce_id);

            WorldUIMain.Instance.CloseUIWindow();
        }
        else
        {
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
    }

}
