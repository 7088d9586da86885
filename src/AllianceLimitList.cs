/*
 * Fills one permission button from an AllianceLimit table row: its id, translated label and icon.
 * It then routes the button's click to a handler on the given object. InitAllianceLimitList must
 * run before any click, since it sets the target that InitFunctionName uses.
 */
using UnityEngine;

public class AllianceLimitList : MonoBehaviour
{
    public UILabel LimitName;
    public UITexture LimitIcon;
    /// <summary>
    /// Permission id from the table's Limits field; AllianceLimit also reads it when the sign
    /// button is clicked.
    /// </summary>
    public int LimitId = 0;
   
    private GameObject AllianceLimitObj;  
    void Start()
    {
    }

    void Update()
    {
    }
    public void InitAllianceLimitList(ExlRow line, GameObject obj)
    {
        AllianceLimitObj = obj;
        LimitId = (int)line.GetRowField(ExlField_AllianceLimit.Limits);
        LimitName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsBtnName).ToString());
        // The icon is loaded from a path built from the row's Res field and cast to Texture.
        string IconPath = "Textures/AllianceIcon/" +line.GetRowField(ExlField_AllianceLimit.Res);    
        LimitIcon.mainTexture = GameAssetCache.LoadPrefab(IconPath, false, true, true) as Texture;
        InitFunctionName();
    }
    private void InitFunctionName()
    {
        UIButtonMessage btnMess = gameObject.GetComponent<UIButtonMessage>();
        btnMess.target = AllianceLimitObj;
        // Ids 1 to 14 each map to a private method name on the target, and any other id leaves the
        // button's existing function name in place. Renaming a handler in AllianceLimit means
        // changing its string here too.
        switch (LimitId)
        {
            case 1:
                btnMess.functionName = "ClickViewPerTotal";                
                break;
            case 2:
                btnMess.functionName = "ClickManageInvite";
                break;
            case 3:
                btnMess.functionName = "ClickManageApplicants";
                break;
            case 4:
                btnMess.functionName = "ClickUpRoleRank";
                break;
            case 5:
                btnMess.functionName = "ClickDownRoleRank";
                break;
            case 6:
                btnMess.functionName = "ClickDeleteRole";
                break;
            case 7:
                btnMess.functionName = "ClickTransterLeader";
                break;
            case 8:
                btnMess.functionName = "ClickChangeRecruitBtn";
                break;
            case 9:
                btnMess.functionName = "ClickChangeNameBtn";
                break;
            case 10:
                btnMess.functionName = "ClickChangeSignBtn";
                break;
            case 11:
                btnMess.functionName = "ClickBlackManage";
                break;
            case 12:               
				btnMess.functionName = "ClickDismissBtn";
				break;
            case 13:
                btnMess.functionName = "ClickLeaveBtn";
                break;
            case 14:
                btnMess.functionName = "ClickDescriptionBtn";
                break;
        }
    }
}
