using System.Collections.Generic;
using net_pb;

/// <summary>
/// The aircraft factory's stock (Game.AirPlaneMgr): the planes in the hangar (items that carry a
/// plane), the chips that planes are made from (AirPlaneMake ChipID), and the materials (Material
/// table) that raise their level and quality.
/// </summary>
public class AirPlaneMgr
{
    public List<PBItem> AirList = new List<PBItem>();
    public List<PBItem> AirChipList = new List<PBItem>();
    public List<PBItem> AirMaterialList = new List<PBItem>();

    /// <summary>
    /// Planes first by quality, then by level, both highest first, then by plane id.
    /// </summary>
    public static int SortTemp(PBItem a, PBItem b)
    {
        int qa = PlaneQuality(a.plane);
        int qb = PlaneQuality(b.plane);
        if (qa != qb)
        {
            return qb.CompareTo(qa);
        }
        int la = a.plane == null ? 0 : a.plane.level;
        int lb = b.plane == null ? 0 : b.plane.level;
        if (la != lb)
        {
            return lb.CompareTo(la);
        }
        int ia = a.plane == null ? 0 : a.plane.plane_id;
        int ib = b.plane == null ? 0 : b.plane.plane_id;
        return ia.CompareTo(ib);
    }

    /// <summary>
    /// Chips by the item's rank, then by item id.
    /// </summary>
    public int SortChipTemp(PBItem a, PBItem b)
    {
        int ra = ExlField_Item.GetRankById(a.item_id);
        int rb = ExlField_Item.GetRankById(b.item_id);
        if (ra != rb)
        {
            return ra.CompareTo(rb);
        }
        return a.item_id.CompareTo(b.item_id);
    }

    /// <summary>
    /// One tab of the factory: 0 the planes (filter: the AirPlane PlaneType), 1 the chips (filter:
    /// the AirPlaneMake ChipType), 2 the materials (filter: the MaterialLevel); filter 0 shows all.
    /// Other tabs have no stock of their own and give an empty list.
    /// </summary>
    public List<PBItem> ShowAirByType(int tag, int filter)
    {
        List<PBItem> list = new List<PBItem>();
        switch (tag)
        {
            case 0:
                foreach (PBItem item in AirList)
                {
                    ExlRow row = item.plane == null ? null : ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
                    if (filter == 0 || (row != null && (int)row.GetRowField(ExlField_AirPlane.PlaneType) == filter))
                    {
                        list.Add(item);
                    }
                }
                break;
            case 1:
                foreach (PBItem item in AirChipList)
                {
                    ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(item.item_id);
                    if (filter == 0 || (row != null && (int)row.GetRowField(ExlField_AirPlaneMake.ChipType) == filter))
                    {
                        list.Add(item);
                    }
                }
                break;
            case 2:
                foreach (PBItem item in AirMaterialList)
                {
                    ExlRow row = ExlDataMgr.Material.GetRowById(item.item_id);
                    if (filter == 0 || (row != null && (int)row.GetRowField(ExlField_Material.MaterialLevel) == filter))
                    {
                        list.Add(item);
                    }
                }
                break;
        }
        return list;
    }

    /// <summary>
    /// The planes in the hangar that can go on a carrier, best first.
    /// </summary>
    public List<PBItem> BasePlaneSort()
    {
        List<PBItem> list = new List<PBItem>(AirList);
        list.Sort(SortTemp);
        return list;
    }

    /// <summary>
    /// True when the hangar has a plane to put on a carrier.
    /// </summary>
    public bool CheckCanDeployPlane()
    {
        return AirList.Count > 0;
    }

    /// <summary>
    /// The material's count; 0 when the player has none.
    /// </summary>
    public int GetAirMaterialNum(int materialId)
    {
        foreach (PBItem item in AirMaterialList)
        {
            if (item.item_id == materialId)
            {
                return item.num;
            }
        }
        return 0;
    }

    /// <summary>
    /// The sprite behind an item of the quality.
    /// </summary>
    public string ShowQualBackgroundSpr(int quality)
    {
        return GameAssetCache.GetQualityTipBg(quality);
    }

    /// <summary>
    /// True when the player owns a chip that a plane is made from.
    /// </summary>
    public bool IfCanMakeAir()
    {
        foreach (PBItem chip in AirChipList)
        {
            if (chip.num > 0 && ExlDataMgr.AirPlaneMake.GetRowById(chip.item_id) != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when a plane in the hangar has a better quality to go to (AirPlane NextID).
    /// </summary>
    public bool IfCanQualityAir()
    {
        foreach (PBItem item in AirList)
        {
            ExlRow row = item.plane == null ? null : ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
            if (row != null && (int)row.GetRowField(ExlField_AirPlane.NextID) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when a plane in the hangar is below its highest level (AirPlane Level_Max).
    /// </summary>
    public bool IfCanUpAir()
    {
        foreach (PBItem item in AirList)
        {
            ExlRow row = item.plane == null ? null : ExlDataMgr.AirPlane.GetRowById(item.plane.plane_id);
            if (row != null && item.plane.level < (int)row.GetRowField(ExlField_AirPlane.Level_Max))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sorts changed items into the stock: a plane (plane set) is added, or removed when its count
    /// is 0, raising AirItemAdd or AirItemDelete; chips and materials take their new counts.
    /// Returns the items that are none of these (the bag's).
    /// </summary>
    public List<PBItem> UpdateItems(List<PBItem> items)
    {
        List<PBItem> others = new List<PBItem>();
        foreach (PBItem item in items)
        {
            if (item.plane != null)
            {
                AirList.RemoveAll(p => p.plane != null && p.plane.produce_id == item.plane.produce_id);
                if (item.num > 0)
                {
                    AirList.Add(item);
                    if (Singleton<Game>.Instance.AirItemAdd != null)
                    {
                        Singleton<Game>.Instance.AirItemAdd(item);
                    }
                }
                else if (Singleton<Game>.Instance.AirItemDelete != null)
                {
                    Singleton<Game>.Instance.AirItemDelete(item.item_id);
                }
            }
            else if (ExlDataMgr.AirPlaneMake.GetRowById(item.item_id) != null)
            {
                SetCount(AirChipList, item);
                others.Add(item);
            }
            else if (ExlDataMgr.Material.GetRowById(item.item_id) != null)
            {
                SetCount(AirMaterialList, item);
                others.Add(item);
            }
            else
            {
                others.Add(item);
            }
        }
        return others;
    }

    /// <summary>
    /// Keeps the entry of a chip at count 0 (the factory drops it itself); a new one is added.
    /// </summary>
    private static void SetCount(List<PBItem> list, PBItem item)
    {
        PBItem held = list.Find(i => i.item_id == item.item_id);
        if (held == null)
        {
            if (item.num > 0)
            {
                list.Add(item);
            }
            return;
        }
        held.num = item.num;
    }

    private static int PlaneQuality(PBPlaneInfo plane)
    {
        ExlRow row = plane == null ? null : ExlDataMgr.AirPlane.GetRowById(plane.plane_id);
        return row == null ? 0 : (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
    }
}
