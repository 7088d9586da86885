/*
 * Fills one alliance buff row from an AllianceBuff table row with its icon, translated name and
 * first description.
 */
using UnityEngine;

public class AllianceTowerList : MonoBehaviour
{
    public UITexture BufferIcon;
    public UILabel BufferName;
    public UILabel BufferDes1;
    public UILabel BufferDes2;
    public UILabel BufferDes3;

    void Start()
    {

    }

    public void InitTowerBuff(ExlRow line)
    {
        // A null row leaves the icon and labels as they were.
        if (line!=null)
        {
            BufferIcon.mainTexture = GameAssetCache.LoadTexture(line.GetRowField(ExlField_AllianceBuff.Res).ToString(), false, true, true);
            BufferName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.AllianceBuffName).ToString());
            BufferDes1.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceBuff.BoostsDes).ToString());          
        }
    }
}
