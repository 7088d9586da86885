using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The reward strip of a quest row: one slot (icon, name and count) a reward, spare slots hidden.
/// The row's background grows by one slot's height for each reward past the first, so the strip
/// fits inside it.
/// </summary>
public class QuestReward : MonoBehaviour
{
    public GameObject[] Items;
    public UITexture[] Icons;
    public UILabel[] Names;
    public int SlotHeight = 30;

    private int bgBaseHeight = -1;

    public void Init(List<PBReward> rewards, UISprite Bg)
    {
        int count = rewards == null ? 0 : rewards.Count;
        int shown = 0;
        for (int i = 0; i < Items.Length; i++)
        {
            bool show = i < count && rewards[i] != null;
            Items[i].SetActive(show);
            if (!show) continue;
            shown++;
            PBReward reward = rewards[i];
            if (Icons != null && i < Icons.Length && Icons[i] != null)
                Icons[i].mainTexture = GameAssetCache.LoadTexture(RewardTools.GetRewardIconPath(reward), false, true, true);
            if (Names != null && i < Names.Length && Names[i] != null)
                Names[i].text = RewardTools.GetRewardNameLab(reward) + " *" + RewardTools.GetRewardCount(reward);
        }
        if (Bg != null)
        {
            if (bgBaseHeight < 0) bgBaseHeight = (int)Bg.height;
            Bg.height = bgBaseHeight + SlotHeight * System.Math.Max(0, shown - 1);
        }
    }
}
