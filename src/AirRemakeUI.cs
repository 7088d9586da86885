/*
 * Remake dialog for a plane. InitAirRemakeUI takes the plane either from a PBItem or, when that is
 * null, from its AirPlane table row alone. It shows the name, a state marker for the quality and
 * the icon. ClickRemakeBtn sends the remake request only off-carrier and when no forging queue or
 * plane operation is pending, then closes this dialog and the plane window.
 */
using UnityEngine;

public class AirRemakeUI : MonoBehaviour
{
    public UILabel Title;

    public GameObject[] State;

    public UILabel[] attackLabel;

    public UITexture PlaneIcon;

    public UITexture Country;

    public UITexture[] materialIcon;

    public UILabel[] materialnum;//改装所需材料

    public UISprite[] MaterialQualitySpr;

    public UISprite[] MaterialQualBack;

    public UILabel[] MaterialTag;

    public UILabel TimeLabel;

    public UIButton RemakeBtn;
    
    net_pb.PBItem AirItem;

    private int PlaneItemID;
    private int PlaneInfoID;

    ExlRow Ari_Row;
    ExlRow MaterialRaw;

    int TagIndex;

    bool IsOnAC;

    ExlRow row;

    Color Red = new Color(194f / 255f, 14f / 255f, 16f / 255f);

    Color Green = new Color(61f / 255f, 219f / 255f, 41f / 255f);

    Color Blue = new Color(75f / 255f, 182f / 255f, 241f / 255f);

    /// <summary>
    /// Without a PBItem, PlaneItemID keeps its previous value, which is 0 on a fresh instance. The
    /// remake request sends that value.
    /// </summary>
    public void InitAirRemakeUI(net_pb.PBItem airItem, ExlRow Ari_Row, bool IsOnAC)//airItem为空，该飞机属性来自配置表，否则，来自pblist
    {
        this.IsOnAC = IsOnAC;
        if (airItem != null)
        {
            this.AirItem = airItem;

            this.PlaneItemID = airItem.item_id;

            this.PlaneInfoID = airItem.plane.plane_id;
        }
        else
        {
            PlaneInfoID = (int)Ari_Row.GetRowField(ExlField_AirPlane.PlaneID);
        }

        this.Ari_Row = Ari_Row;

        Title.text = ExlDataMgr.GetTranslation(Ari_Row.GetRowField(ExlField_AirPlane.PlaneName).ToString());

        // The State index is PlaneQuality minus 2, so quality 2 activates State[0]. Indexes at or
        // beyond State.Length activate nothing. Earlier activations are not cleared here.
        int quality = (int)Ari_Row.GetRowField(ExlField_AirPlane.PlaneQuality) - 2;

        if (quality < State.Length)
        {
            State[quality].SetActive(true);
        }

        PlaneIcon.mainTexture = GameAssetCache.LoadTexture((string)Ari_Row.GetRowField(ExlField_AirPlane.Res), false, true, true);
    }

    /// <summary>
    /// The string "-1" means no buffs and leaves the label empty. Otherwise each comma-separated
    /// BuffData id is mapped to its buff id and then its name, and each name is followed by a
    /// space.
    /// </summary>
    private void SetBuffer(string nums, UILabel label)
    {
        label.text = string.Empty;

        if (nums != "-1")
        {
            string[] BuffNum = nums.Split(',');

            for (int i = 0; i < BuffNum.Length; i++)
            {
                label.text = label.text + ExlField_Buffers.GetBuffName(ExlField_BuffData.GetBuffIDById(int.Parse(BuffNum[i])))+" ";
            }
        }
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindows(gameObject);
    }

    /// <summary>
    /// On a carrier no request is sent. Both paths still close this dialog and the AirPlaneUI
    /// window.
    /// </summary>
    public void ClickRemakeBtn()
    {
        if(IsOnAC)
        {

        }
        else
        {
            // An active forging queue blocks the remake with message -20009. A nonzero
            // planeInfo.opt blocks it with -19205.
            net_pb.PBQueueTimeInfo qti = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);

            if (qti != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20009);
            }
            else if(Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19205);
            }
            else
            {
                GameSendMsg.C2SRemakePlane(PlaneItemID);
            }
        }

        CloseBtn();

		WorldUIMain.Instance.CloseUIWindow(WindowsType.AirPlaneUI);
    }
}
