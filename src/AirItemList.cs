/*
 * Fills one list entry for an owned plane item with its icon, quality sprite and tint, level text,
 * a dot whose sprite depends on whether the plane is on the carrier, and an optional action badge.
 * Init must run before ClickRadioBtn, because the click opens the AirInfoUI window and hands it
 * the item, table row, badge state and carrier flag that Init stored.
 */
using UnityEngine;
using net.peakgames.mobile.csharp;

public class AirItemList : MonoBehaviour
{
    public UITexture FJIcon;
    public UISprite  QualitySpr;
    public UILabel   Level;
    public UISprite  AirDot;
    public UISprite  QualityLineSpr;
    public UISprite  State;
	public GameObject Effect;
	[HideInInspector]
	public int ProduceId;
    private ExlRow AirRow;
    private net_pb.PBPlaneInfo curPlaneInfo;
    private net_pb.PBItem airItem;
    private bool IsOnAC;
    /// <summary>
    /// Tab index handed to AirInfoUI, which opens on it: 2 selects the quality tab, while 0 selects
    /// the info tab.
    /// </summary>
    private int BtnState;
    public void Init(net_pb.PBItem airItem , net_pb.PBPlaneInfo plane , ExlRow AirRow = null , bool isonac = false)
    {
		ProduceId 				= airItem.plane.produce_id;
        BtnState                = 0;
        State.gameObject.SetActive(false);
        IsOnAC                  = isonac;
        this.airItem            = airItem;
        curPlaneInfo            = plane;
        this.AirRow             = AirRow;
		FJIcon.mainTexture      = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes((int)AirRow.GetRowField(ExlField_AirPlane.PlaneID)), false, true, true);
		FJIcon.MakePixelPerfect();
		// Scale is applied after MakePixelPerfect, which sizes the texture to its native pixels,
		// so the icon shows at 60% of that size.
		FJIcon.transform.localScale       = new Vector3(0.6f,0.6f,0.6f);
        QualitySpr.spriteName   = Game.DockMgr.GetqualityIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        QualityLineSpr.spriteName = "FJ-zhanshikuangdi_hui";
        // The line sprite is always the same; only its tint and the level label's color follow the
        // plane's quality.
        QualityLineSpr.color = GetqualityLineIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        Level.color = GetqualityLineIcon((int)AirRow.GetRowField(ExlField_AirPlane.PlaneQuality));
        Level.text  = ExlDataMgr.GetText(2000173) + airItem.plane.level;

        if (IsOnAC)
        {
            AirDot.spriteName = "TY-hongdian";
            
        }
        else
        {
            AirDot.spriteName = "TY-lvdian";
            
        }
        // The quality badge takes precedence over the upgrade badge and also needs the aircraft
        // factory at level 6 or more, the same gate ClickQualityBtn in AirInfoUI enforces; with
        // neither badge State stays hidden and BtnState stays 0.
        if(AirQuality.CanQualityUp(airItem) && Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) >= 6)
        {
            BtnState = 2;
            State.gameObject.SetActive(true);
            State.spriteName = "DL-shengpinzhi";
        }
        else if(AirUpgrade.CanUpgraade(airItem))
        {
            BtnState = 0;
            State.gameObject.SetActive(true);
            State.spriteName = "DL-shengji";
        }
	}
    /// <summary>
    /// Maps quality 1 to 5 to a tint, e.g. 3 gives (123/255, 207/255, 1) ≈ (0.48, 0.81, 1.0); any
    /// other value, such as 0 or 6, falls through to white.
    /// </summary>
    public static Color GetqualityLineIcon(int quality)
    {
        Color res = Color.white;
        switch (quality)
        {
            case 1:
                res = new Color(255f / 255f, 255f / 255f, 255f / 255f);
                break;
            case 2:
                res = new Color(155f / 255f, 255f / 255f, 124f / 255f);
                break;
            case 3:
                res = new Color(123f / 255f, 207f / 255f, 255f / 255f);
                break;
            case 4:
                res = new Color(255f / 255f, 122f / 255f, 228f / 255f);
                break;
            case 5:
                res = new Color(255f / 255f, 231 / 255f, 69 / 255f);
                break;
            default:
                break;
        }
        return res;
    }
    public void ClickRadioBtn()
    {
		GameObject g = WorldUIMain.Instance.OpenWindows("Prefabs/Factory/AirInfoUI", false);
		AirInfoUI AirInfoui = g.GetComponent<AirInfoUI>();
		AirInfoui.InitAirInfoState(airItem , AirRow ,BtnState,IsOnAC);
    }
}
