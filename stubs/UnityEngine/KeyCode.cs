// Stand-in for the Unity engine: KeyCode, the keys the game asks about.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
