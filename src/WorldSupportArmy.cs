using net_pb;
using UnityEngine;

/// <summary>
/// The window of a march that reinforces another player.
/// </summary>
public class WorldSupportArmy : MonoBehaviour
{
    public PBMarchInfo March;

    public void InitSupportArmy(PBMarchInfo march)
    {
        March = march;
    }
}
