// Stand-in for the Unity engine: SystemLanguage (the stand-in reports English).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10
    }
}
