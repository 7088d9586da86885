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

        /// <summary>
        /// Plays a clip once over what the source plays; nothing to hear here.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
