/*
 * Entry button for the alliance feature: a click opens either the join panel or the alliance main
 * panel, and while the button exists it keeps the local alliance lists filled. Awake subscribes to
 * Game events and OnDestroy removes the same handlers, so a destroyed button is not left
 * referenced by the singleton. Start and the join-or-create event both run updateAlliance, which
 * asks the server for each alliance list that is present but empty. The four later-response events
 * only close the small loading indicator. SelectRankIcon is a static helper that maps a rank
 * number to a texture.
 */
using UnityEngine;

public class AllianceUI : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        // Subscribed in Awake, before Start, so a join or create raised after this point refreshes
        // the lists.
        Singleton<Game>.Instance.AllianceJoinOrCreate += updateAlliance;

        Singleton<Game>.Instance.S2CGetMemebersLaterEvent += s2cClickMebmers;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += s2cClickTimeHelp;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent += s2cClickTowerRes;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent += s2cClickGifts;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= updateAlliance;

        Singleton<Game>.Instance.S2CGetMemebersLaterEvent -= s2cClickMebmers;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= s2cClickTimeHelp;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent -= s2cClickTowerRes;
        Singleton<Game>.Instance.S2CGetGiftsLaterEvent -= s2cClickGifts;

    }

    /// <summary>
    /// Each of the four response handlers only closes the loading indicator; the alliance data
    /// itself is not touched here.
    /// </summary>
    void s2cClickMebmers()
    {
        LittleLoading.Close();
    }

    void s2cClickTimeHelp()
    {
        LittleLoading.Close();
    }

    void s2cClickTowerRes()
    {
        LittleLoading.Close();
    }

    void s2cClickGifts()
    {
        LittleLoading.Close();
    }

	void Start () {
        updateAlliance();
	}

    void updateAlliance()
    {
        // A null list is skipped and a non-empty list is kept; only a list that exists but holds
        // zero items triggers a request, and the number passed selects which part to fetch.
        if (Game.AlliancesMgr.AllianceInfo.members != null && Game.AlliancesMgr.AllianceInfo.members.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(1);
        }

        if (Game.AlliancesMgr.AllianceInfo.gifts != null && Game.AlliancesMgr.AllianceInfo.gifts.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(2);
        }

        if (Game.AlliancesMgr.AllianceInfo.helps != null && Game.AlliancesMgr.AllianceInfo.helps.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(3);
        }

        if (Game.AlliancesMgr.AllianceInfo.helps != null && Game.AlliancesMgr.AllianceInfo.helps.Count == 0)
        {
            GameSendMsg.C2SGetAlliacnePartList(4);
        }
    }

    /// <summary>
    /// Ranks 1 to 4 load the textures named rank1 to rank4 and rank 5 loads the Leader texture; any
    /// other value leaves rankIcon unchanged.
    /// </summary>
    public static void SelectRankIcon(UITexture rankIcon, int rank)
    {
        switch (rank)
        {
            case 1:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank1", false, true, true) as Texture;
                break;
            case 2:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank2", false, true, true) as Texture;
                break;
            case 3:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank3", false, true, true) as Texture;
                break;
            case 4:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/rank4", false, true, true) as Texture;
                break;
            case 5:
                rankIcon.mainTexture = GameAssetCache.LoadPrefab("Textures/AllianceIcon/Leader", false, true, true) as Texture;
                break;
        }
    }

    void OnClick()
    {
        // While a Worldteleport instance exists, the click only destroys it and returns, so no
        // panel opens and no sound plays.
        if (null != Worldteleport.Instance)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        InitAllianceState();
        AudioClip audio = (AudioClip)GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);
        BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(audio);
    }

    void InitAllianceState()
    {
        // Without an alliance, the join panel opens and a join tip is also added as a child of
        // CenterCityUI and initialised with true; with one, the mail group call and the main panel
        // follow.
        if (!Game.AlliancesMgr.AllianceState)
        {
            WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceJoinUI");
            if (!Game.AlliancesMgr.AllianceState)
            {
                GameObject mainFunc = (GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true, true) as GameObject);
                GameObject allianceJoinUI = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, mainFunc);
                allianceJoinUI.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(true);
            }
        }
        else
        {
            GameSendMsg.MailGroupOpen(12, Game.AlliancesMgr.AllianceInfo.id);
            WorldUIMain.Instance.OpenMainFuncUIPanel("Prefabs/Alliance/AllianceMainUI");
        }
        // The collider is disabled after either panel opens, so this button receives no further
        // clicks while it stays disabled.
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
}
