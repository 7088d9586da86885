/*
 * Runs a two-step sell confirmation for one carrier. Init fills the first panel with the title,
 * the sell price formatted with thousands separators, the quality sprite, the portrait and the
 * country banner from the config row. The OK button moves to the second panel unless the player
 * owns only one carrier. The second confirm sends the sell request only when the state is 0 and no
 * plane is loaded. While enabled, the window closes itself whenever CVAddDeleteEvent fires.
 */
using UnityEngine;
using net_pb;
public class CVSellMsgBox : MonoBehaviour
{
    public GameObject OKPanel;
    public UILabel TitleLabel;
    public UILabel CanGetNumLabel;
    public UISprite CVPinzhiSpr;
    public UITexture CVHeadTexture;
    public UITexture CVCountryBanner;

    public GameObject AgainOKPanel;
    public UILabel AgainTitleLabel;
    int curCVProduceId = -1;
    /// <summary>
    /// Only 0 allows selling. Any other value pushes a message that the carrier is in battle.
    /// </summary>
    int curCVState = -1;
    private void OnEnable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent += CloseThis;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent -= CloseThis;
    }
    public void Init(int CVProduceId, string title, int price, ExlRow line, int state)
    {
        curCVState = state;
        this.curCVProduceId = CVProduceId;
        this.TitleLabel.text = title;
        this.CanGetNumLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(price);
        if (line != null)
        {
            // The unboxing cast works only if the field holds a boxed int. Any other type throws
            // an InvalidCastException.
            int pinzhi = (int)line.GetRowField(ExlField_CVData.CVQuality);//品质
            SetLv(pinzhi);
            TitleLabel.color = Game.DockMgr.GetQualityColor(pinzhi);
            string headTexturePath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headTexturePath, false, true, true);
            int country = (int)line.GetRowField(ExlField_CVData.CVCountry);
            CVCountryBanner.mainTexture = ExlField_CVData.GetCountryBanner(country);
        }
    }
    /// <summary>
    /// The white quality has no case here, so the sprite keeps whatever it showed before.
    /// </summary>
    void SetLv(int lv) {
        if (lv == (int)ExcelField.CVPinZhi.LVL_GREEN) {
            CVPinzhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == (int)ExcelField.CVPinZhi.LVL_BLUE) {
            CVPinzhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == (int)ExcelField.CVPinZhi.LVL_PURPLE) {
            CVPinzhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == (int)ExcelField.CVPinZhi.LVL_GOLD) {
            CVPinzhiSpr.spriteName = "TY-pinzhi_S";
        }
    }
    public void OnClickOkBtn() //点击出售资源
    {
      


        // A null list skips this check and goes straight to the second confirmation.
        if (Game.CVMgr.CVInfoList != null && Game.CVMgr.CVInfoList.Count == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120006);
        }
        else
        {
            if (AgainOKPanel != null)
            {
                OKPanel.gameObject.SetActive(false);
                AgainOKPanel.gameObject.SetActive(true);
            }
            // Set even when AgainOKPanel is missing, so AgainTitleLabel must still be assigned.
            AgainTitleLabel.text = ExlDataMgr.GetText(5020);
        }
    }

    public void OnClickAgainOkBtn()
    {
        if (curCVState == 0)
        {
            if (curCVProduceId != -1)
            {
                // Carriers with any plane assigned cannot be sold until the planes are removed.
                if (CheckCVHavePlane(curCVProduceId))
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120007);
                }
                else
                {
                    LittleLoading.Open(10);
                    GameSendMsg.C2SSellCV(curCVProduceId);
                }
            }
        }
        else
        {
            //正在战斗中 不能出售
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120008);
        }
    }

    public void OnClickAgainCancel()
    {
        if (AgainOKPanel != null)
        {
            OKPanel.gameObject.SetActive(true);
            AgainOKPanel.gameObject.SetActive(false);
        }
    }

    private bool CheckCVHavePlane(int cvproduceId)
    {
        foreach (S2CAirCraftCarrier s2 in Game.CVMgr.CVInfoList)
        {
            if (s2.produceId == cvproduceId)
            {
                foreach (PBIntPlaneInfo info in s2.battlePlane)
                {
                    // A slot counts as occupied only if its info is present and has a non-zero
                    // plane_id.
                    if (info.info != null && info.info.plane_id != 0)
                        return true;
                }
            }
        }
        return false;
    }

    private void CloseThis(int cvId)
    {
        // Any add or delete event closes the window, whatever carrier id it carries.
        WorldUIMain.Instance.CloseWindows(gameObject);
    }
}
