/*
 * Drives a three-tab plane detail window for info, upgrade and quality. InitAirInfoState stores
 * the item, table row, starting tab and carrier flag; Start then calls InitAirInfo, which
 * dispatches on State to one of the three Click handlers. Each handler recolors the tab titles,
 * rebuilds the shared stats through InitCommon, shows its panel and passes the data to its
 * sub-component; the upgrade and quality tabs then append next-step gains to the labels. While
 * enabled, the window listens for changes to the same plane and reruns InitAirInfo, with OldAttack
 * and OldAirNum carried across reruns so gains appear as floating numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using net.peakgames.mobile.csharp;
using System;

public class AirInfoUI : MonoBehaviour
{
	public UILabel CheckLa;
	public UILabel UpLevelLa;
	public UILabel UpQualityLa;
	public UILabel Title;
    public GameObject AirInfoPanel;
    public GameObject UpgradePanel;
    public GameObject QualityPanel;
	public GameObject AirDesc;
	public GameObject[] Buttons;
    public AirInfo Airinfo;
    public AirUpgrade Airupgrade;
    public AirQuality Airquality;
	public AirAddNums AddAttack;
	public AirAddNums AddAirNums;
	public UITexture PlaneIcon;
    public UISprite  QualitySpr;
    public UILabel   PlaneLevel;
    public UILabel   PlaneNumLabel;
    public UILabel   PlaneNumLabel2;
    public string PlaneNumLabel2Str;
    public UILabel   PlaneTypeLabel;    
    public UILabel   PlaneAtkLabel;
    public UILabel   PlaneAtkRange;    
    public UISlider  PlaneAtkSlider;
    public UISlider  AddPlaneAtkSlider;
    public UISprite PlaneAtkSliderSpr;
	public GameObject Effect;
	public GameObject UpLevelEffect;
	private int State;
	private ExlRow AirRow;
	private net_pb.PBItem airItem;
	/// <summary>
	/// Both start at 0, so the first InitCommon only records values; later refreshes compare
	/// against them to size the floating gain popups.
	/// </summary>
	private int OldAttack;
	private int OldAirNum;
	private bool isOnAC;
	private string PlaneTipName;
	private string PlaneTipLabel;
	/// <summary>
	/// Tab title colors: SetPlaneTitleInfo paints the active tab white and the other two with
	/// _GreenTitle.
	/// </summary>
	private Color _WhiteTitle = new Color(1f,1f,1f,1f);
	private Color _GreenTitle = new Color(94f/255f,131f/255f,141f/255f,1f);
    public CVSortSpColor InfoBgColor;
    public UISprite InfoBg;
    public CVSortSpColor UpLevelBgColor;
    public UISprite UpLevelBg;
    public CVSortSpColor QualityLevelBgColor;
    public UISprite QualityLevelBg;
	/// <summary>
	/// Pools of floating gain popups, seeded in Awake with the template instances so the templates
	/// themselves are reused before any clones are made.
	/// </summary>
	List<AirAddNums> AddAttackList = new List<AirAddNums>();
	List<AirAddNums> AddAirNumsList = new List<AirAddNums>();
	private Color Red = new Color(194f/255f,14f/255f,16f/255f,1f);
	void Awake()
	{
		AddAttackList.Add(AddAttack);
		AddAirNumsList.Add(AddAirNums);
	}
	/// <summary>
	/// Must run before Start, since InitAirInfo reads State, airItem and AirRow; id is the tab
	/// index, 0 info, 1 upgrade, 2 quality.
	/// </summary>
	public void InitAirInfoState(net_pb.PBItem airItem , ExlRow AirRow, int id = 0,bool isOnAC = false)
	{
		this.isOnAC = isOnAC;
		this.airItem = airItem;
		this.AirRow = AirRow;
		State = id;		
		PlaneTipName  = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		PlaneTipLabel = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.EquipTip).ToString());
		Title.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
	}

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the singleton's events from calling
    /// back into a hidden or destroyed window.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.AirItemAdd += AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged += AirOnACChanged;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.AirItemAdd -= AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged -= AirOnACChanged;
    }

    /// <summary>
    /// Only an update for the same item_id replaces the held item and redraws the current tab,
    /// which is what triggers the gain popups in InitCommon.
    /// </summary>
    private void AirItemAdd(net_pb.PBItem Equip)
    {
        if(Equip.item_id == airItem.item_id)
        {
            airItem = Equip;
            InitAirInfo();
        }          
    }
    /// <summary>
    /// Matches on produce_id, replaces just the plane info of the held item, redraws and restarts
    /// the click effect.
    /// </summary>
    private void AirOnACChanged(net_pb.PBPlaneInfo info)
    {
        if (info.produce_id == airItem.plane.produce_id)
        {
            airItem.plane = info;
            InitAirInfo();
            PlayClickEffect();
        }  
    }

    /// <summary>
    /// Quality 1 to 5 gives the info, upgrade and quality backgrounds one shared fill, pin and base
    /// color; any other value leaves all three unchanged.
    /// </summary>
    private void SetTitleBgColor(int quality)
    {
        switch (quality)
        {
            case 1:
                InfoBg.color = new Color(141f / 255f, 141f / 255f, 141f / 255f);
                InfoBgColor.SetPinColor(new Color(99f / 255f, 99f / 255f, 99f / 255f));
                InfoBgColor.SetDiColor(new Color(109f / 255f, 109f / 255f, 109f / 255f));
                UpLevelBg.color = new Color(141f / 255f, 141f / 255f, 141f / 255f);
                UpLevelBgColor.SetPinColor(new Color(99f / 255f, 99f / 255f, 99f / 255f));
                UpLevelBgColor.SetDiColor(new Color(109f / 255f, 109f / 255f, 109f / 255f));
                QualityLevelBg.color = new Color(141f / 255f, 141f / 255f, 141f / 255f);
                QualityLevelBgColor.SetPinColor(new Color(99f / 255f, 99f / 255f, 99f / 255f));
                QualityLevelBgColor.SetDiColor(new Color(109f / 255f, 109f / 255f, 109f / 255f));
                break;
            case 2:
                InfoBg.color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                InfoBgColor.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                InfoBgColor.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                UpLevelBg.color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                UpLevelBgColor.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                UpLevelBgColor.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                QualityLevelBg.color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                QualityLevelBgColor.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                QualityLevelBgColor.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                break;
            case 3:
                InfoBg.color = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                InfoBgColor.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                InfoBgColor.SetDiColor(new Color(15f / 255f, 146f / 255f, 255f / 255f));
                UpLevelBg.color = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                UpLevelBgColor.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                UpLevelBgColor.SetDiColor(new Color(15f / 255f, 146f / 255f, 255f / 255f));
                QualityLevelBg.color = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                QualityLevelBgColor.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                QualityLevelBgColor.SetDiColor(new Color(15f / 255f, 146f / 255f, 255f / 255f));
                break;
            case 4:
                InfoBg.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                InfoBgColor.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                InfoBgColor.SetDiColor(new Color(255f / 255f, 68f / 255f, 250f / 255f));
                UpLevelBg.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                UpLevelBgColor.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                UpLevelBgColor.SetDiColor(new Color(255f / 255f, 68f / 255f, 250f / 255f));
                QualityLevelBg.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                QualityLevelBgColor.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                QualityLevelBgColor.SetDiColor(new Color(255f / 255f, 68f / 255f, 250f / 255f));
                break;
            case 5:
                InfoBg.color = new Color(144f / 255f, 51f / 255f, 0);
                InfoBgColor.SetPinColor(new Color(255f / 255f, 142f / 255f, 0f / 255f));
                InfoBgColor.SetDiColor(new Color(214f / 255f, 66f / 255f, 0));
                UpLevelBg.color = new Color(144f / 255f, 51f / 255f, 0);
                UpLevelBgColor.SetPinColor(new Color(255f / 255f, 142f / 255f, 0f / 255f));
                UpLevelBgColor.SetDiColor(new Color(214f / 255f, 66f / 255f, 0));
                QualityLevelBg.color = new Color(144f / 255f, 51f / 255f, 0);
                QualityLevelBgColor.SetPinColor(new Color(255f / 255f, 142f / 255f, 0f / 255f));
                QualityLevelBgColor.SetDiColor(new Color(214f / 255f, 66f / 255f, 0));
                break;
        }
    }


	// Use this for initialization
	void Start () 
	{
		InitAirInfo();
	}

	/// <summary>
	/// A State outside 0 to 2 draws nothing.
	/// </summary>
	void InitAirInfo()
	{
		switch(State)
		{
		case 0:
			ClickAirBtn();
			break;
		case 1:
			ClickUpgradeBtn();
			break;
		case 2:
			ClickQualityBtn();
			break;
		}
	}
	/// <summary>
	/// Clearing the attack text and PlaneNumLabel2Str first matters because the upgrade and quality
	/// handlers append increments to these labels after this call; without the reset a later
	/// refresh would start from stale text.
	/// </summary>
	void InitCommon()
	{
		PlaneAtkLabel.text  = string.Empty;
		PlaneNumLabel2Str = null;
        PlaneNumLabel2.gameObject.SetActive(false);
		PlaneIcon.mainTexture = Resources.Load(ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID))) as Texture;
		
		int quality = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
        SetTitleBgColor(quality);
		QualitySpr.spriteName 	= Game.DockMgr.GetqualityIcon(quality);
		PlaneLevel.color 		= AirItemList.GetqualityLineIcon(quality);
		PlaneLevel.text 		= " "+airItem.plane.level;
		int curNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
		// A gain shows only when the count rose and a previous value exists, e.g. 40 to 50 pops
		// +10; a first draw (OldAirNum 0) or a drop shows nothing.
		if(curNum > OldAirNum && OldAirNum != 0)
		{
			bool isPush = false;
			// Inactive popups in the list are reused; only when none is inactive is a clone of the
			// template added under the same parent and kept in the list for later.
			foreach(var item in AddAirNumsList)
			{
				if(!item.gameObject.activeSelf)
				{
					item.InitAirAddNums(curNum - OldAirNum);
					playEffect();
					isPush = true;
				}
			}
			if(!isPush)
			{
				GameObject g = NGUITools.AddChild(AddAirNums.transform.parent.gameObject,AddAirNums.gameObject);
				AirAddNums item = g.GetComponent<AirAddNums>();
				AddAirNumsList.Add(item);
				item.InitAirAddNums(curNum - OldAirNum);
				playEffect();
			}

				
		}	
		OldAirNum = curNum;

		// Each branch writes the formatted count; the white color is reset except when the plane
		// is on the carrier and its count exceeds a nonzero command value, where the existing
		// color is kept.
		if(isOnAC)
		{
			int CVCommand = Game.CVMgr.GetCommondByAirId(airItem.plane.produce_id);
			if(isOnAC && curNum > CVCommand && CVCommand != 0)
			{                 
				PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(curNum);
			}
			else
			{
				PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(curNum);
				PlaneNumLabel.color = Color.white;
			}
		}
		else
		{
			PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(curNum);
			PlaneNumLabel.color = Color.white;
		}
		
		
		PlaneTypeLabel.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
		int MaxNum 			= (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
		int curAttack 		= ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID),airItem.plane.level);
		// Same pattern as the count above, but the guard requires OldAttack above 0 instead of
		// nonzero.
		if(curAttack > OldAttack && OldAttack > 0)
		{
			bool isPush = false;
			foreach(var item in AddAttackList)
			{
				if(!item.gameObject.activeSelf)
				{
					item.InitAirAddNums(curAttack - OldAttack);
					playEffect();
					isPush = true;
				}
			}
			if(!isPush)
			{
				GameObject g = NGUITools.AddChild(AddAttack.transform.parent.gameObject,AddAttack.gameObject);
				AirAddNums item = g.GetComponent<AirAddNums>();
				AddAttackList.Add(item);
				item.InitAirAddNums(curAttack - OldAttack);
				playEffect();
			}
		}
		OldAttack = curAttack;

		// Enemy_Eff is a comma-separated list of ints; range is the number of entries other than
		// 11, e.g. "1,2,11" gives "2", while "-1" alone or "11" alone leaves it empty. int.Parse
		// throws on any non-numeric entry.
		var obj = ExlDataMgr.AttackType.GetRowById((int)AirRow.GetRowField(ExlField_AirPlane.AttackWay)).GetRowField(ExlField_AttackType.Enemy_Eff);
		string range   = string.Empty;
		string temp    = obj.ToString();
		string[] ss    = temp.Split(',');
		if(ss.Length<2 && int.Parse(ss[0])==-1 )
		{
		}
		else
		{
			int rangeCount = 0;
			for(int i=0;i<ss.Length;i++)
			{
				if( int.Parse(ss[i]) != 11  )
				{
					rangeCount++;
				}
			}
			if(rangeCount > 0)
				range = rangeCount.ToString();
		}
		
		
		PlaneAtkLabel.text  = GameCoinUtil.ToQianFenHaoString(curAttack);
		// Fill is attack over the row's MaxNum, e.g. 300 of 1200 gives 0.25.
		PlaneAtkSlider.value = (float)curAttack/(float)MaxNum;
		PlaneAtkRange.text  = range;
        AddPlaneAtkSlider.gameObject.SetActive(false);

        SetAttackColor(quality);
	}

	/// <summary>
	/// Switching the object off and back on restarts the effect even if it is still playing.
	/// </summary>
	void playEffect()
	{
		UpLevelEffect.SetActive(false);
		UpLevelEffect.SetActive(true);
	}
	void PlayClickEffect()
	{
		Effect.SetActive(false);
		Effect.SetActive(true);
	}
	void SetAttackColor(int quality)
	{

	}
	/*Inquiry the details of plane*/
	public void ClickAirBtn()
	{
		SetPlaneTitleInfo(1);
		InitCommon();
		State = 0;
		// Buttons is indexed by State, so its order must be info, upgrade, quality.
		Buttons[State].GetComponent<UIRadioButton>().Set(true);
		AirInfoPanel.SetActive(true);
		UpgradePanel.SetActive(false);
		QualityPanel.SetActive(false);
		AirDesc.SetActive(true);
		Singleton<Game>.Instance.ChangeRadioButton(0,Buttons[0],172);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[1],171);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[2],170);
		Airinfo.Init(airItem , airItem.plane ,AirRow,false);
		// While UIGuideMgr.gettype() returns true, the other two tab buttons are forced off after
		// the info tab is shown.
		if(UIGuideMgr.gettype())
		{
			Buttons[1].GetComponent<UIRadioButton>().Set(false);
			Buttons[2].GetComponent<UIRadioButton>().Set(false);
		}
	}
	/*Upgrade the plane*/
	public void ClickUpgradeBtn()
	{
		SetPlaneTitleInfo(2);
		// Both effects are cleared before InitCommon, which can switch UpLevelEffect back on if
		// this redraw follows a gain.
		Effect.SetActive(false);
		UpLevelEffect.SetActive(false);
		InitCommon();
		State = 1;
		Buttons[State].GetComponent<UIRadioButton>().Set(true);
		AirInfoPanel.SetActive(false);
		UpgradePanel.SetActive(true);
		QualityPanel.SetActive(false);
		AirDesc.SetActive(true);

		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[0],171);
		Singleton<Game>.Instance.ChangeRadioButton(0,Buttons[1],172);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[2],170);
		Airupgrade.InitAirUpgrade(airItem , AirRow);
        // Invoke finds SendToGuide by name after 0.1 seconds, so renaming that method silently
        // stops the call.
        Invoke("SendToGuide", 0.1f);
        // Below the level cap the next level's gains are appended, e.g. attack 300 now and 340
        // next shows "300" followed by an NGUI color tag and "+40"; at the cap only the second
        // count label is hidden.
        if (airItem.plane.level != ExlField_AirPlane.GetLevelMax(0))
        {
            int MaxNum = (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
            int curAttack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level);
            int nextAttack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level + 1);
            PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(curAttack) + "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(nextAttack - curAttack);
            if (AddPlaneAtkSlider.gameObject.activeSelf)
            {
                AddPlaneAtkSlider.gameObject.SetActive(false);
                AddPlaneAtkSlider.value = (float)nextAttack / (float)MaxNum;
            }
            int curNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
            int nextNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level + 1);
            if(PlaneNumLabel2.gameObject.activeSelf)
            {
                PlaneNumLabel2.gameObject.SetActive(false);
            }
            // Kept in a field and appended to the count text that InitCommon just reset, so the
            // gain appears once per redraw.
            PlaneNumLabel2Str = "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(nextNum - curNum);
            PlaneNumLabel.text += PlaneNumLabel2Str;
        }
        else
        {
            PlaneNumLabel2.gameObject.SetActive(false);
        }
	}
	/*Upqulity the plane*/
	public void ClickQualityBtn()
	{
        int Level = Game.CityMgr.BuildLevel(BuildingType.AircraftFactory);
        // Below factory level 6 a message is pushed and the current tab's button is re-checked;
        // returning before State changes keeps the previous tab visible.
        if(Level < 6)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127010, false);
            Buttons[State].GetComponent<UIRadioButton>().Set(true);
            return;
        }
		SetPlaneTitleInfo(3);
		InitCommon();
		State = 2;
		Buttons[State].GetComponent<UIRadioButton>().Set(true);
		AirInfoPanel.SetActive(false);
		UpgradePanel.SetActive(false);
		QualityPanel.SetActive(true);

		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[0],171);
		Singleton<Game>.Instance.ChangeRadioButton(1,Buttons[1],170);
		Singleton<Game>.Instance.ChangeRadioButton(0,Buttons[2],172);
		Airquality.InitAirQuality(airItem , AirRow,isOnAC);

		int curQuality 		= (int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);		
		int NextId 			= (int)AirRow.GetRowField(ExlField_AirPlane.NextID);
		// Gains are appended only when the row's NextID names an existing row; otherwise the
		// labels keep InitCommon's values.
		ExlRow nextairrow 	= ExlDataMgr.AirPlane.GetRowById(NextId);
        if (nextairrow != null)
        {
            /*UI*/
            int curAttack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID), airItem.plane.level);
            int nextAttack = ExlField_AirPlane.GetAirPlaneAttack((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID) + 1, airItem.plane.level);
            PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(curAttack) + "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(nextAttack - curAttack);
            int curNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id, airItem.plane.level);
            int nextNum = ExlField_AirPlane.GetAirPlaneNum(airItem.plane.plane_id + 1, airItem.plane.level);
            PlaneNumLabel2Str = "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(nextNum - curNum);
            PlaneNumLabel.text += PlaneNumLabel2Str;
            int MaxNum1 = (int)AirRow.GetRowField(ExlField_AirPlane.MaxNum);
            if (AddPlaneAtkSlider.gameObject.activeSelf)
            {
                AddPlaneAtkSlider.gameObject.SetActive(false);
                AddPlaneAtkSlider.value = (float)nextAttack / (float)MaxNum1;
            }
        }
	}
	public void PressIcon()	
	{
		// Pressing shows the plane's name and tip text at a fixed offset; RelaseIcon closes it, so
		// the tip lasts only while held.
		DesTipMgr.OnenTip(PlaneTipName, PlaneTipLabel, this.gameObject,new Vector3(0,-26f,0f),true,true);
	}
	public void RelaseIcon()	
	{
		DesTipMgr.CloseTip();	
	}
	public void ClickAirNumsDown()
	{
		// Same press and release pairing as the icon tip, using text 3280 and no title.
		DesTipMgr.OnenTip(string.Empty ,ExlDataMgr.GetText(3280), this.gameObject,new Vector3(-50f,120f,0f),false,true);
	}	
	public void ClickAirNumsUp()
	{
		DesTipMgr.CloseTip();	
	}
	
	/*Close the UI*/
	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindows();         
    }

    public void SendToGuide()
    {
		Game.C2CGuide();
    }
	/// <summary>
	/// Values 1, 2 and 3 highlight the info, upgrade and quality titles respectively; any other
	/// value leaves the colors as they were.
	/// </summary>
	void SetPlaneTitleInfo(int TitleColor)
	{
		switch(TitleColor)
		{
		case 1:
			CheckLa.color 		= _WhiteTitle;
			UpLevelLa.color 	= _GreenTitle;
			UpQualityLa.color 	= _GreenTitle;
			break;
		case 2:
			CheckLa.color 		= _GreenTitle;
			UpLevelLa.color 	= _WhiteTitle;
			UpQualityLa.color 	= _GreenTitle;
			break;
		case 3:
			CheckLa.color 		= _GreenTitle;
			UpLevelLa.color 	= _GreenTitle;
			UpQualityLa.color 	= _WhiteTitle;
			break;
		}
	}
}
