// Stand-in for the NGUI widget kit: TypewriterEffect, reveals a label's text a few characters at a time.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    string mFullText = "";
    int mShown;
    float mDelta;
    bool mReset = true;
    bool mDone;

    void OnEnable()
    {
        mReset = true;
    }

    /// <summary>Starts typing the label's current text again from its first character.</summary>
    public void ReSetText()
    {
        mReset = true;
        Begin();
    }

    /// <summary>Shows the whole text at once.</summary>
    public void Finish()
    {
        if (mReset)
        {
            Begin();
        }
        UILabel label = GetComponent<UILabel>();
        mShown = mFullText.Length;
        mDone = true;
        if (label != null)
        {
            label.text = mFullText;
        }
    }

    void Update()
    {
        if (mReset)
        {
            Begin();
        }
        UILabel label = GetComponent<UILabel>();
        if (mDone || label == null)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / (charsPerSecond > 0 ? charsPerSecond : 1);
        while (mDelta >= rate && mShown < mFullText.Length)
        {
            mDelta -= rate;
            mShown++;
        }
        label.text = mFullText.Substring(0, mShown);
        if (mShown >= mFullText.Length)
        {
            mDone = true;
        }
    }

    void Begin()
    {
        mReset = false;
        UILabel label = GetComponent<UILabel>();
        mFullText = label != null ? label.text : "";
        mShown = 0;
        mDelta = 0f;
        mDone = false;
    }
}
