using UnityEngine;

/// <summary>
/// Plays the background music; one lives on the Global object.
/// </summary>
public class BackSoundMgr_bw : MonoBehaviour
{
    public static BackSoundMgr_bw Instance;

    public AudioClip BackgroundClip;
    public bool Loop;

    private void Awake()
    {
        Instance = this;
    }

    public void PlaySound_bw(AudioClip clip, bool loop)
    {
        BackgroundClip = clip;
        Loop = loop;
    }
}
