// Stand-in for the Unity engine: AudioSource (there is no sound device, so it keeps its clip and settings and nothing is heard).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public void Play()
        {
        }
    }
}
