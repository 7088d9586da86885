using UnityEngine;

/// <summary>
/// The top bar of the world map: its pirate-hunt button.
/// </summary>
public class WorldTop : MonoBehaviour
{
    public PirateFindBtn FindPirateBtn;
}
