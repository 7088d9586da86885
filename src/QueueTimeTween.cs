using UnityEngine;

/// <summary>
/// Open state of the city queue column.
/// </summary>
public class QueueTimeTween : MonoBehaviour
{
    /// <summary>
    /// 1 while the column is open, 0 while it is closed.
    /// </summary>
    public int flag;
}
