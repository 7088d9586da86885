using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wanted-pirate window: one slot a fleet (PirateFindItem, made from ItemPrefab under
/// ItemGrid) with the pirate it hunts; editing a slot opens the pirate picker for that fleet.
/// </summary>
public class PirateFindUI : MonoBehaviour
{
    public const int SlotCount = 4;

    public UIGrid ItemGrid;
    public GameObject ItemPrefab;

    public List<PirateFindItem> Items = new List<PirateFindItem>();

    void OnEnable()
    {
        Singleton<Game>.Instance.PirateWantedUpdateEvt += InitPirateFindUI;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.PirateWantedUpdateEvt -= InitPirateFindUI;
    }

    /// <summary>
    /// Lists the slots, each with its wanted pirate and how far its nearest base is.
    /// </summary>
    public void InitPirateFindUI()
    {
        NGUITools.ClearChildren(ItemGrid.transform);
        Items.Clear();
        for (int i = 0; i < SlotCount; i++)
        {
            PirateFindItem item = NGUITools.AddChild(ItemGrid.gameObject, ItemPrefab).GetComponent<PirateFindItem>();
            item.InitPirateFindItem(this, i);
            item.RefreshUnit(Game.PirateMgr.GetWantedUnit(i + 1));
            Items.Add(item);
        }
        ItemGrid.Reposition();
    }

    /// <summary>
    /// Opens the pirate picker for the slot's fleet, at the pirate type and level it hunts now, over
    /// this window (the picker destroys itself when it closes).
    /// </summary>
    public void AddPirateFindEditUI(int index)
    {
        PirateFindItem item = Items.Find(i => i.Index == index);
        GameObject window = NGUITools.AddChild(gameObject, GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFindEditUI") as GameObject);
        window.GetComponent<PirateFindEditUI>().InitPirateFindEditUI(index + 1, item == null ? 0 : item.num, item == null ? 0 : item.FindPirateLevel);
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindows(gameObject);
    }
}
