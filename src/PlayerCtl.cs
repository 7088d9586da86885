using UnityEngine;

/// <summary>
/// One fleet slot in the battle scene.
/// </summary>
public class PlayerCtl : MonoBehaviour
{
    /// <summary>
    /// Ships left in this slot.
    /// </summary>
    public int CurrNum;
}
