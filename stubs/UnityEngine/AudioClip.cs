// Stand-in for the Unity engine: AudioClip (sounds are loaded as blank placeholders).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }
}
