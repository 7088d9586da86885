/*
 * Places a pointing-finger prefab in the city UI and locks world dragging while it is open. It can
 * optionally show its button, which advances the guide and closes both the finger and the guide
 * tip.
 */
using UnityEngine;

public class PriateFinger : MonoBehaviour
{

    static GameObject CityBox;
    static GameObject PirateFingerObj;
    static bool IfOpenBox;
    public GameObject FingerAll;
    void Awake()
    {
        FingerAll.SetActive(false);
    }
    void Start()
    {
        if (IfOpenBox == true)
        {
            FingerAll.transform.localPosition = new Vector3(60, 30, 0);
        }
        FingerAll.SetActive(true);
    }
    public static void OpenPirateFinger(GameObject target, bool OpenBox = false)
    {
        // The flag is stored statically because Start on the new instance reads it to offset the
        // finger.
        IfOpenBox = OpenBox;
        GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/PriateFinger");
        // Each call loads a new copy, and the reference keeps only the latest one.
        PirateFingerObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
        World.Instance.SetDragMove(false);
        UIButton ui = PirateFingerObj.GetComponentInChildren<UIButton>();
        if (ui != null)
            ui.gameObject.SetActive(OpenBox);
    }
    public static void ClosePirateFinger()
    {
        if (PirateFingerObj != null)
            Destroy(PirateFingerObj);
        World.Instance.SetDragMove(true);
    }
    public void ClickBtn()
    {
        Game.C2CGuide();
        GuideTips.CloseGuideTips();
        ClosePirateFinger();
    }
}
