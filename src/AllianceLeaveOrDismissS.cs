/*
 * Shows the final confirmation for leaving or disbanding and sends the alliance operation request.
 * Leaving sends after one OK press. Disbanding rewires OK to a second step with new text, so a
 * further press is needed before anything is sent.
 */
using UnityEngine;

public class AllianceLeaveOrDismissS : MonoBehaviour
{    
    public UILabel Title;
    public UILabel Dec;
    public UIButtonMessage OkBtn;    
  
    void Start()
    {
        
    }
    public void CreateAllianceLeaveOrDismissS(int Type)
    {
        Title.text = ExlDataMgr.GetText(63);
        if (Type == 1)
        {
            OkBtn.functionName = "ClickDismissAllianceOkBtn";
            Dec.text = ExlDataMgr.GetText(67);
        }
        else if (Type == 0)
        {     
            OkBtn.functionName = "ClickLeaveAllianceOkBtn";         
            Dec.text = ExlDataMgr.GetText(64);
        }

    }
    private void ClickLeaveAllianceOkBtn()
    {
        
        // Operation codes 13 and 12 are the same ids that AllianceLimitList maps to the leave and
        // dismiss buttons.
        GameSendMsg.C2SAllianceOperate(13, 0, string.Empty,string.Empty,null, string.Empty,null);      
    }
    private void ClickDismissAOkBtn()
    {
        GameSendMsg.C2SAllianceOperate(12, 0, string.Empty, string.Empty, null, string.Empty, null);
    }   
    private void ClickDismissAllianceOkBtn()
    {
        OkBtn.functionName ="ClickDismissAOkBtn";
        Dec.text =ExlDataMgr.GetText(68);
    }    
}
