// Stand-in for the Unity engine: Time, advanced by the host's frame step.
namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        // Advances with the frame step, like time (there is no wall clock in the stand-in).
        public static float realtimeSinceStartup
        {
            get { return (float)Engine.time; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }
    }
}
