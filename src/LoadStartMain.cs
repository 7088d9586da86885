/*
 * Plays the loading music when enabled and listens for the enter-game event until disabled.
 * InitLoginMain adds the login UI as a child. When the game is entered and IsPlayAnimation is 1,
 * that login UI is destroyed and the description and skip labels are shown; with any other setting
 * nothing changes.
 */
using UnityEngine;

public class LoadStartMain : MonoBehaviour
{
	public UILabel DesLab;

	public UILabel Skip;

	private GameObject LoginMainObj;

	private void OnEnable()
	{
		AudioClip clip = Resources.Load("Musics/backmusic/Loading") as AudioClip;
		if (BackSoundMgr_bw.Instance != null)
		{
			BackSoundMgr_bw.Instance.PlaySound_bw(clip, true);
		}
		Singleton<Game>.Instance.OnS2CEnterGameEvt += EnterGame;
	}

	public void InitLoginMain()
	{
		GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginMain", false, true, true);
		LoginMainObj = NGUITools.AddChild(gameObject, prefab);
		Resources.UnloadAsset(prefab);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.OnS2CEnterGameEvt -= EnterGame;
	}

	private void EnterGame()
	{
		if (GamePlayerConfig.IsPlayAnimation == 1)
		{
			DesLab.gameObject.SetActive(true);
			Skip.gameObject.SetActive(true);
			Destroy(LoginMainObj);
		}
	}
}
