using net_pb;
using UnityEngine;

/// <summary>
/// The window that shows a wonder battle going on.
/// </summary>
public class MiracleActioningUI : MonoBehaviour
{
    public PBRss Rss;

    public void InitMiracleRss(PBRss rss)
    {
        Rss = rss;
    }
}
