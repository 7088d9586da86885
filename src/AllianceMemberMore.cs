using UnityEngine;

/// <summary>
/// The more-actions pop-up of an alliance member.
/// </summary>
public class AllianceMemberMore : MonoBehaviour
{
    /// <summary>
    /// True while a help request sent from this pop-up waits for its answer, so that the world
    /// tile screen leaves that answer alone.
    /// </summary>
    public static bool AllianceHelp;
}
