using net_pb;
using UnityEngine;

/// <summary>
/// The window of a resource transport march.
/// </summary>
public class WorldSupportRes : MonoBehaviour
{
    public PBMarchInfo March;

    public void InitSupportRes(PBMarchInfo march)
    {
        March = march;
    }
}
