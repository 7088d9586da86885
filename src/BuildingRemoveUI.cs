/*
 * Stores the building info given to Init and, when asked, sends a destroy request with opt_type 1
 * for that land and closes all panels.
 */
using UnityEngine;
using net_pb;
using MHSZ;

public class BuildingRemoveUI : MonoBehaviour
{
    S2CBuildingInfo info;
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseBtn()
    {
        // Destroys the whole panel object rather than hiding it.
        Destroy(gameObject);
    }
    /// <summary>
    /// 更新界面显示
    /// </summary>
    /// <param name="info">Info.</param>
    public void Init(S2CBuildingInfo info)
    {
        // A null info keeps the previously stored building.
        if (info != null)
        {
            this.info = info;
        }

    }

    /// <summary>
    /// 拆除建筑
    /// </summary>
    public void OnBuildingDestroy()
    {
        C2SDestroy pC2SDestroy = new C2SDestroy();
        pC2SDestroy.land_id = info.id;

        pC2SDestroy.opt_type = 1;

        GameSendMsg.SendC2SDestroy(pC2SDestroy);


        WorldUIMain.Instance.CloseAllUIPanel();

    }

}
