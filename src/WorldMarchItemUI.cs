using UnityEngine;

/// <summary>
/// The window of a march picked on the world map; MarchID is the march it shows, 0 while none
/// is open.
/// </summary>
public class WorldMarchItemUI : MonoBehaviour
{
    public static long MarchID;
}
