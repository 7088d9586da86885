using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// Shows what the player just got: one reward popup at a time (SingObject).
/// </summary>
public class GetResAndGoosMgr : Singleton<GetResAndGoosMgr>
{
    /// <summary>
    /// The popup on screen; the popup clears it when it is destroyed.
    /// </summary>
    public GameObject SingObject;

    /// <summary>
    /// The popups of ItemUpDate, reused once they have hidden themselves.
    /// </summary>
    public List<GameObject> RewardObjects = new List<GameObject>();

    /// <summary>
    /// Height between the popups of several rewards.
    /// </summary>
    public const float RewardSpacing = 100f;

    /// <summary>
    /// Pops num of the item up under parent, at pos; the popup is reused, so one still showing
    /// moves there. When it closes, prentObj (if any) is sent UpdateItemList.
    /// </summary>
    public void ShowItemEffect(Transform parent, Transform pos, int itemId, int num = 1, GameObject prentObj = null)
    {
        GameObject go = SingObject;
        if (go == null)
        {
            go = NGUITools.AddChild(parent.gameObject, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/ItemEffects", false, true, true));
        }
        else
        {
            go.transform.parent = parent;
        }
        // The popup reads its data when it is enabled, so it is filled while switched off.
        go.SetActive(false);
        go.transform.position = pos.position;
        ItemEffects effect = go.GetComponent<ItemEffects>();
        effect.CancelInvoke();
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        effect.EffectsItemId = itemId;
        effect.ItemReward = new PBReward();
        effect.ItemReward.type = 7;
        effect.ItemReward.arg1 = itemId;
        effect.ItemReward.arg2 = num;
        effect.BgSpName = GameAssetCache.GetQualityTipBg(row == null ? 0 : (int)row.GetRowField(ExlField_Item.ItemQuality));
        effect.IconTxName = ExlField_Item.GetItemRes(itemId);
        effect.SinlgeInit(0, false, false, prentObj);
        SingObject = go;
        go.SetActive(true);
    }

    /// <summary>
    /// Pops every reward up at once over the middle of the screen, one under the other. A reward's
    /// arg1 is its item id, arg2 the amount.
    /// </summary>
    public void ItemUpDate(List<PBReward> rewards)
    {
        GameObject parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        RewardObjects.RemoveAll(o => o == null);
        for (int i = 0; i < rewards.Count; i++)
        {
            GameObject go = RewardObjects.Find(o => !o.activeSelf);
            if (go == null)
            {
                go = NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/ItemEffects", false, true, true));
                RewardObjects.Add(go);
            }
            // The popup reads its data when it is enabled, so it is filled while switched off.
            go.SetActive(false);
            go.transform.localPosition = new Vector3(0f, (rewards.Count - 1) * RewardSpacing / 2f - i * RewardSpacing, 0f);
            int itemId = (int)rewards[i].arg1;
            ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
            ItemEffects effect = go.GetComponent<ItemEffects>();
            effect.CancelInvoke();
            effect.EffectsItemId = itemId;
            effect.ItemReward = rewards[i];
            effect.BgSpName = GameAssetCache.GetQualityTipBg(row == null ? 0 : (int)row.GetRowField(ExlField_Item.ItemQuality));
            effect.IconTxName = ExlField_Item.GetItemRes(itemId);
            effect.SinlgeInit(0, false, false, null);
            go.SetActive(true);
        }
    }
}
