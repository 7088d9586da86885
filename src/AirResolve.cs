/*
 * Confirmation dialog that breaks down one plane item. Init keeps only the item id, the confirm
 * click sends the break request and closes the plane class list, and both close buttons destroy
 * the dialog.
 */
using UnityEngine;

public class AirResolve : MonoBehaviour
{
    public UITexture chipIcon;

    public UILabel chipNam;

    public UILabel chipNum;

    public UISprite qualityKT;

    public UISprite QualitySpr;

    int AirID;

    public void Init(net_pb.PBItem airItem, ExlRow row)
    {
        AirID = airItem.item_id;
    }
    public void AirResolveClick()
    {
        GameSendMsg.C2SSendBreakAirItem(AirID);

		WorldUIMain.Instance.CloseUIWindow(WindowsType.AirClassLists);
    }

    public void CloseBtn()
    {
		Destroy (gameObject);
    }


    public void CancelBtn()
    {
		Destroy (gameObject);
	}
}
