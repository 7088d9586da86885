using net_pb;
using UnityEngine;

/// <summary>
/// The alliance gift window: one AllianceGiftsList row (from RowPrefab under GiftTable) a gift of
/// the player's box, drawn again each time the gifts arrive. Its clear button is live while any
/// listed gift has expired.
/// </summary>
public class AllianceGifts : MonoBehaviour
{
    public static AllianceGifts Instance;

    public UIButton ClearBtn;
    public UITable GiftTable;
    public GameObject RowPrefab;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent += InitGifts;
        InitGifts();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent -= InitGifts;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void InitGifts()
    {
        LittleLoading.Close();
        SetClearBtnState(false);
        NGUITools.ClearChildren(GiftTable.transform);
        foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts)
        {
            GameObject row = NGUITools.AddChild(GiftTable.gameObject, RowPrefab);
            row.GetComponent<AllianceGiftsList>().InitAllianceGiftsList(gift);
            if (gift.state != (int)AllianceGiftState.INIT || gift.expire_time < Game.GetServerTimeMs() / 1000)
            {
                SetClearBtnState(true);
            }
        }
        GiftTable.Reposition();
    }

    public void SetClearBtnState(bool state)
    {
        ClearBtn.isEnabled = state;
    }
}
