using net_pb;
using UnityEngine;

/// <summary>
/// The battle history window of a wonder tile.
/// </summary>
public class MiracleHistoryUI : MonoBehaviour
{
    public PBRss Rss;

    public void InitVideoRss(PBRss rss)
    {
        Rss = rss;
    }
}
