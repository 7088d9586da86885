/*
 * Configures a confirmation window for leaving or disbanding an alliance, or for a leader trying
 * to leave, and on confirmation hands off to the AllianceLeaveOrDismissS window. The caller sets
 * Type and then calls one Create method. That method rewires the shared button by method name, and
 * the matching click handler opens the second window and passes Type on.
 */
using UnityEngine;

public class AllianceLeaveOrDismissB : MonoBehaviour
{
    public UIButton LeaderLeaveBtn;
    public UIButton LeaveBtn;   
    public UILabel Title;
    public UILabel Dec;
    public UILabel BtnLab;
    public UIButtonMessage BtnMess;
    private AllianceLeaveOrDismissS optAlliance;
    /// <summary>
    /// Passed unchanged to AllianceLeaveOrDismissS. AllianceLimit sets it to 1 before disbanding
    /// and to 0 before leaving; the default -1 matches neither branch there.
    /// </summary>
    public int Type = -1;
    void Start()
    {      
        Title.text = ExlDataMgr.GetText(60);
    }   
    void Update()
    {
    
    }
    public void CreateLeaveAlliance()
    {
        LeaderLeaveBtn.gameObject.SetActive(false);
        LeaveBtn.gameObject.SetActive(true);
        Dec.text = ExlDataMgr.GetText(61);
        BtnLab.text = ExlDataMgr.GetText(62);
        // UIButtonMessage calls its handler by this string, so the string must match a method name
        // in this class.
        BtnMess.functionName = "ClickLeaveAllianceBtn";
    }
    public void CreateDisbandAlliance()
    {
        LeaderLeaveBtn.gameObject.SetActive(false);
        LeaveBtn.gameObject.SetActive(true);   
        Dec.text = ExlDataMgr.GetText(65);
        BtnLab.text = ExlDataMgr.GetText(66);
        BtnMess.functionName = "ClickDisbandAllianceBtn";      
    }
    public void CreateLeaderLeave()
    {
        LeaderLeaveBtn.gameObject.SetActive(true);
        LeaveBtn.gameObject.SetActive(false);
        Dec.text = ExlDataMgr.GetText(4832);
    }
    void CreateAllianceTiShiPrefab()
    {
        WorldUIMain.Instance.CloseWindows(null);
        GameObject AllianceTiShiSmallPrefab = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceLeaveOrDismissS", false);
        optAlliance = AllianceTiShiSmallPrefab.GetComponent<AllianceLeaveOrDismissS>();
    }
    private void ClickLeaveAllianceBtn()
    {
        CreateAllianceTiShiPrefab();
        optAlliance.CreateAllianceLeaveOrDismissS(Type);     
    }   
    private void ClickDisbandAllianceBtn()
    {
        CreateAllianceTiShiPrefab();
        optAlliance.CreateAllianceLeaveOrDismissS(Type);
    }
    void OnClickLeaderLeaveBtn()
    {      
		WorldUIMain.Instance.CloseWindows(null);   
    }       
}
