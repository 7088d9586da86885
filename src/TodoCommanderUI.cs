using UnityEngine;

/// <summary>
/// The commander's to-do panel on the city screen.
/// </summary>
public class TodoCommanderUI : MonoBehaviour
{
    /// <summary>
    /// Which of the panel's two rows are shown.
    /// </summary>
    public enum ACTIVETYPE
    {
        NONE = 0,
        UP = 1,
        DOWN = 2,
        BOTH = 3,
    }
}
