using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects; one lives on the Global object. Each can
/// be switched off (state 0) or on (1); the choice is kept in PlayerPrefs (BgSound,
/// MusicSound) and is on when never made.
/// </summary>
public class BackSoundMgr_bw : MonoBehaviour
{
    public static BackSoundMgr_bw Instance;

    /// <summary>
    /// Sources for the background music and for the effects; made on this object when the
    /// prefab sets none.
    /// </summary>
    public AudioSource BackgroudSoundRes;
    public AudioSource SoundRes;

    public int BgState = 1;
    public int MusicState = 1;

    private void Awake()
    {
        Instance = this;
        if (BackgroudSoundRes == null)
        {
            BackgroudSoundRes = gameObject.AddComponent<AudioSource>();
        }
        if (SoundRes == null)
        {
            SoundRes = gameObject.AddComponent<AudioSource>();
        }
        BgState = PlayerPrefs.HasKey("BgSound") ? PlayerPrefs.GetInt("BgSound") : 1;
        MusicState = PlayerPrefs.HasKey("MusicSound") ? PlayerPrefs.GetInt("MusicSound") : 1;
        BackgroudSoundRes.volume = BgState;
        SoundStateChanged(MusicState);
    }

    public void PlaySound_bw(AudioClip clip, bool loop)
    {
        BackgroudSoundRes.clip = clip;
        BackgroudSoundRes.loop = loop;
        BackgroudSoundRes.Play();
    }

    /// <summary>
    /// Switches the sound effects off (0) or on (1).
    /// </summary>
    public void SoundStateChanged(int state)
    {
        SoundRes.volume = state;
    }
}
