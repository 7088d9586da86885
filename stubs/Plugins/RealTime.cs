// Stand-in for the NGUI widget kit: RealTime, frame time that does not follow Time.timeScale.
using UnityEngine;

public static class RealTime
{
    static int mFrame = -1;
    static float mLast;
    static float mDelta;

    /// <summary>The real time since the previous frame.</summary>
    public static float deltaTime
    {
        get
        {
            int frame = Time.frameCount;
            if (frame != mFrame)
            {
                float now = Time.realtimeSinceStartup;
                // Read every frame, the difference is one frame's time; after a gap, fall back to this frame's step.
                mDelta = frame == mFrame + 1 ? now - mLast : Time.deltaTime;
                mFrame = frame;
                mLast = now;
            }
            return mDelta;
        }
    }
}
