using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The window for sending reinforcements to an alliance member's base: whose base and where,
/// and how much reinforcement room is left there (the reinforce capacity, six slots, less what
/// the marches already stationed there carry).
/// </summary>
public class WorldSupportArmyUI : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel LocationLab;
    public UILabel RoomLab;

    public S2CDefendWarshipFormation Defencer;
    public List<PBMarchInfo> Marches = new List<PBMarchInfo>();
    public long RoleId;
    public long UserId;
    public PBPoint Point;

    /// <summary>Reinforcement room left at the base.</summary>
    public int FreeRoom;

    public void InitSupportArmyUI(S2CDefendWarshipFormation defencer, List<PBMarchInfo> marches, string name, long roleId, long userId, PBPoint point)
    {
        Defencer = defencer;
        Marches = marches ?? new List<PBMarchInfo>();
        RoleId = roleId;
        UserId = userId;
        Point = point;

        int capacity = defencer == null ? 0 : defencer.reinforceCapacity * 6;
        int used = 0;
        foreach (PBMarchInfo march in Marches)
        {
            if (march != null) used += march.getCount;
        }
        FreeRoom = System.Math.Max(0, capacity - used);

        if (NameLab != null) NameLab.text = name;
        if (LocationLab != null && point != null)
        {
            WorldUnit view = World.TransformLandToViewUnit(point.x, point.y);
            LocationLab.text = "X:" + view.x + " Y:" + view.y;
        }
        if (RoomLab != null) RoomLab.text = GameCoinUtil.ToQianFenHaoString(FreeRoom) + "/" + GameCoinUtil.ToQianFenHaoString(capacity);
    }

    /// <summary>
    /// The close button: the window closes as every window opened by OpenUIWindow does.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
