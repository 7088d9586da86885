using net_pb;
using UnityEngine;

/// <summary>
/// The window that starts or joins a rally on a world tile.
/// </summary>
public class WorldRallyUI : MonoBehaviour
{
    public PBRss Rss;
    public bool Join;
    public bool Wonder;

    public void Init(PBRss rss, bool join, bool wonder)
    {
        Rss = rss;
        Join = join;
        Wonder = wonder;
    }
}
