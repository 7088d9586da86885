/*
 * Opens the common item window for the construction queue when OnSpeedUp fires, stopping if the
 * window does not open.
 */
using UnityEngine;

public class CityBuildingSpeedUpUI : MonoBehaviour {

    void OnSpeedUp()
    {
        GameObject go = WorldUIMain.Instance.OpenUIWindow("Prefabs/Items/ItemCommon", 0);
        if (go == null)
        {
            return;
        }
        ItemCommon itemCommon = go.GetComponent<ItemCommon>();
        itemCommon.InitItemCommon((int)Queue_Type.Construction);
    }
}
