using net_pb;
using UnityEngine;

/// <summary>
/// The new plane over the factory, waiting to be collected: a tap on it (or a guide step) claims
/// the plane from the server and it flies off.
/// </summary>
public class AirEffect : MonoBehaviour
{
    public static AirEffect Instance;

    /// <summary>
    /// The plane made, as the role info told it.
    /// </summary>
    public PBHavePlaneInfo Plane;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void InitAirEffect(PBHavePlaneInfo plane)
    {
        Plane = plane;
    }

    /// <summary>
    /// Claims the plane and removes the effect.
    /// </summary>
    public void PressDown2()
    {
        GameSendMsg.C2SGetPlane();
        Destroy(gameObject);
    }
}
