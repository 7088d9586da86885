using net_pb;
using UnityEngine;

/// <summary>
/// The reward window of a small wonder tile.
/// </summary>
public class MinMiracleReward : MonoBehaviour
{
    public PBRss Rss;

    public void InitMiracleRewardRss(PBRss rss)
    {
        Rss = rss;
    }
}
