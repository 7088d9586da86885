using UnityEngine;

/// <summary>
/// One group panel of the city queue column (build, making, research, tasks).
/// </summary>
public class CityTimePan : MonoBehaviour
{
    /// <summary>
    /// The extra divider shown only when the group has more than four rows.
    /// </summary>
    public UISprite _Line4;
}
