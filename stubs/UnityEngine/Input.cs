// Stand-in for the Unity engine: Input; a key is down only in the frame after the host calls Engine.PressKey.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.IsKeyDown(key);
        }
    }
}
