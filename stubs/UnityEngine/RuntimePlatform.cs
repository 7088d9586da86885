// Stand-in for the Unity engine: RuntimePlatform (the stand-in runs as a Linux player).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }
}
