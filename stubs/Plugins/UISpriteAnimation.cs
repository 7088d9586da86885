// Stand-in for the NGUI widget kit: UISpriteAnimation, plays the numbered sprites of a name as frames.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    /// <summary>The frames are the sprites namePrefix + 0 .. namePrefix + (frameCount - 1).</summary>
    public string namePrefix = "";
    public int frameCount;
    public bool loop = true;

    [SerializeField] int mFPS = 30;

    int mIndex;
    float mDelta;

    public int framesPerSecond
    {
        get { return mFPS; }
        set { mFPS = value; }
    }

    void Update()
    {
        if (frameCount <= 0 || mFPS <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / mFPS;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (mIndex + 1 >= frameCount && !loop)
            {
                mDelta = 0f;
                break;
            }
            mIndex = (mIndex + 1) % frameCount;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = namePrefix + mIndex;
            }
        }
    }
}
