/*
 * Two on/off switches, one for background sound and one for music. Each click flips the matching
 * state on the shared sound manager, saves it in PlayerPrefs, applies it and redraws that switch
 * from the manager's state. A redraw puts the knob at x -30 for state 0 and at x 35 for state 1,
 * and picks one of two background sprites.
 */
using UnityEngine;

public class MusicVolumeControlPanel : MonoBehaviour
{

	public GameObject BgStateFlag;
	public UISprite BgStateBgSpr;

	public GameObject MusicStateFlag;
	public UISprite MusicStateBgSpr;

	private int bgState = -1;
	private int musicState = -1;
	/// <summary>
	/// The first redraw of each switch snaps the knob into place. Later redraws tween it from the
	/// opposite end over 0.1 s.
	/// </summary>
	private bool isBgFirst = true;
	private bool isMusicFirst = true;

	void Start ()
	{
		// A saved value is used when the key exists; otherwise the state defaults to 1.
		if (PlayerPrefs.HasKey ("BgSound")) {
			bgState = PlayerPrefs.GetInt ("BgSound");
		} else {
			bgState = 1;
		}
		if (PlayerPrefs.HasKey ("MusicSound")) {
			musicState = PlayerPrefs.GetInt ("MusicSound");
		} else {
			musicState = 1;
		}

		BgInit ();
		MusicInit ();
	}

	void BgInit ()
	{

		LittleLoading.Close ();

		// Only states 0 and 1 change the display; any other value leaves the knob and sprite as
		// they were.
		if (BackSoundMgr_bw.Instance.BgState == 0) {
			if (isBgFirst) {
				BgStateFlag.transform.localPosition = new Vector3 (-30, 0, 0);
				isBgFirst = false;
			} else {
				TweenPosition tweenPos = TweenPosition.Begin (BgStateFlag, 0.1f, Vector3.zero);
				tweenPos.from = new Vector3 (35, 0, 0);
				tweenPos.to = new Vector3 (-30, 0, 0);
				tweenPos.style = UITweener.Style.Once;
			}

			BgStateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
		} else if (BackSoundMgr_bw.Instance.BgState == 1) {

			if (isBgFirst) {
				BgStateFlag.transform.localPosition = new Vector3 (35, 0, 0);
				isBgFirst = false;
			} else {
				TweenPosition tweenPos = TweenPosition.Begin (BgStateFlag, 0.1f, Vector3.zero);
				tweenPos.from = new Vector3 (-30, 0, 0);
				tweenPos.to = new Vector3 (35, 0, 0);
				tweenPos.style = UITweener.Style.Once;
			}

			BgStateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
		}
	}

	void MusicInit ()
	{

		if (BackSoundMgr_bw.Instance.MusicState == 0) {
			
			if (isMusicFirst) {
				MusicStateFlag.transform.localPosition = new Vector3 (-30, 0, 0);
				isMusicFirst = false;
			} else {
				TweenPosition tweenPos = TweenPosition.Begin (MusicStateFlag, 0.1f, Vector3.zero);
				tweenPos.from = new Vector3 (35, 0, 0);
				tweenPos.to = new Vector3 (-30, 0, 0);
				tweenPos.style = UITweener.Style.Once;
			}

			MusicStateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
		} else if (BackSoundMgr_bw.Instance.MusicState == 1) {
			if (isMusicFirst) {
				MusicStateFlag.transform.localPosition = new Vector3 (35, 0, 0);
				isMusicFirst = false;
			} else {
				TweenPosition tweenPos = TweenPosition.Begin (MusicStateFlag, 0.1f, Vector3.zero);
				tweenPos.from = new Vector3 (-30, 0, 0);
				tweenPos.to = new Vector3 (35, 0, 0);
				tweenPos.style = UITweener.Style.Once;
			}

			MusicStateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
		}
	}

	public void OnClickChangeBg ()
	{

		// Any value other than 0 counts as on and is switched to 0. Background sound is applied by
		// setting the source's volume directly to 0 or 1.
		if (BackSoundMgr_bw.Instance.BgState == 0) {
			BackSoundMgr_bw.Instance.BgState = 1;
			PlayerPrefs.SetInt ("BgSound", 1);
			BackSoundMgr_bw.Instance.BackgroudSoundRes.volume = 1;
		} else {
			BackSoundMgr_bw.Instance.BgState = 0;
			PlayerPrefs.SetInt ("BgSound", 0);
			BackSoundMgr_bw.Instance.BackgroudSoundRes.volume = 0;
		}

		BgInit ();
	}

	public void OnClickChangeMusic ()
	{
		// Music is applied by passing the new state to SoundStateChanged, not by changing a volume
		// here.
		if (BackSoundMgr_bw.Instance.MusicState == 0) {
			BackSoundMgr_bw.Instance.MusicState = 1;
			PlayerPrefs.SetInt ("MusicSound", 1);
			BackSoundMgr_bw.Instance.SoundStateChanged (1);
		} else {
			BackSoundMgr_bw.Instance.MusicState = 0;
			PlayerPrefs.SetInt ("MusicSound", 0);
			BackSoundMgr_bw.Instance.SoundStateChanged (0);
		}
		MusicInit ();
	}

}
