/*
 * Shows one miracle building from a mail as its name with underlined coordinates and jumps the
 * world view there when clicked; InitLabel must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 处理信件收件箱神奇列表详细信息
/// </summary>
public class MailPlayerInboxMMLabList : MonoBehaviour {
    public UILabel MinMiracleDecLab;
    private int MinMiracleUnitX;
    private int MinMiracleUnitY;
	// Use this for initialization
	void Start () {
	}
	/// <summary>
	/// arg1 is the building id; arg2 and arg3 become X and Y, e.g. 120 and 45 give "name [u]X:120
	/// Y:45[/u]".
	/// </summary>
	public void InitLabel(net_pb.PBArg3 minMiracleInfo) {
		
		string MinName = ExlField_WorldBuilding.GetBuildingNameById(minMiracleInfo.arg1);
        MinMiracleUnitX = minMiracleInfo.arg2;
        MinMiracleUnitY = minMiracleInfo.arg3;

        MinMiracleDecLab.text = MinName + " [u]X:" + MinMiracleUnitX + " Y:" + MinMiracleUnitY + "[/u]";
	}
    /// <summary>
    /// 点击跳转到世界坐标
    /// </summary>
    private void OnClick() {
        // Same jump as the tower mail: close panels, switch to world maps, move.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> buildingTypeList = new List<int>();
        buildingTypeList.Add((int)WorldUIMain.L_M_WORLD);
        buildingTypeList.Add((int)WorldUIMain.S_M_WORLD_INNER);
        WorldUIMain.Instance.OnSceneChange(buildingTypeList, true);
        // moveto tower
        WorldUnit unit = World.TransformViewUnitToUnit(MinMiracleUnitX, MinMiracleUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    }
}
