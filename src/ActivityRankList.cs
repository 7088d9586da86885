/*
 * One leaderboard row. Init stores the ranker's role, user and alliance IDs, then shows an
 * alliance icon for object type 3 or a head icon otherwise, along with the rank sprite or number,
 * the highlights, the name and the value. Clicking another player's row either opens that player's
 * attribute window or, for alliance rows, opens a loading overlay and requests the alliance's
 * info. The reply arrives through the OtherAllianceInfo event, which rows listen to only while
 * enabled. Every row with a matching alliance ID opens AllianceInformation.
 */
using UnityEngine;
using net_pb;

public class ActivityRankList : MonoBehaviour
{
    public UISprite RankSpr;
    public UILabel RankLabel;
    public UITexture Iconimage;
    public UITexture AllianceIconimage;
    public UILabel PlayerName;
    public UILabel PlayerNum;
    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;

    /// <summary>
    /// IDs kept from Init for use by OnClickPlayerIcon and the alliance reply.
    /// </summary>
    private long curPlayerRoleId;
    private long curPlayerUserId;

    private long curAllianceId;
    /// <summary>
    /// Object type from Init; 3 marks alliance rows.
    /// </summary>
    private int _objType;
    #region OnEvent
    void OnEnable()
    {
        Singleton<Game>.Instance.OtherAllianceInfo += S2CAllianceOtherInfoSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OtherAllianceInfo -= S2CAllianceOtherInfoSuccess;
    }
    #endregion
    // Use this for initialization
    void Start()
    {

    }

    public void Init(int objType, int rankIndex, PBRanker ranker, bool isSelf = false)
    {
        _objType = objType;
        curPlayerRoleId = ranker.role_id;
        curPlayerUserId = ranker.user_id;
        curAllianceId = ranker.allianceId;
        if (objType == 3)
        {
            AllianceIconimage.gameObject.SetActive(true);
            // Texture paths are built from the ranker's icon or avatar name.
            AllianceIconimage.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/" + ranker.aliance_icon, false, true, true);
            Iconimage.gameObject.SetActive(false);
        }
        else
        {
            AllianceIconimage.gameObject.SetActive(false);
            Iconimage.gameObject.SetActive(true);
            Iconimage.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ranker.avatar, false, true, true);
        }

        // Ranks 1 to 3 get a medal sprite; other players' rows also get a background whose alpha
        // drops with rank.
        if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
        {//前三
            if (isSelf)
            {
                RankMySpecialBg.gameObject.SetActive(true);
                RankOtherSpecialBg.gameObject.SetActive(false);
            }
            else
            {
                RankMySpecialBg.gameObject.SetActive(false);
                RankOtherSpecialBg.gameObject.SetActive(true);
                RankOtherSpecialBg.color = GetRankSpecialBg(rankIndex);

            }

            RankSpr.gameObject.SetActive(true);
            RankLabel.gameObject.SetActive(false);
            RankSpr.spriteName = GetRankSpr(rankIndex);

        }
        else
        {

            // Below third place only the number and, for the player's own row, the own highlight
            // are shown.
            RankOtherSpecialBg.gameObject.SetActive(false);
            if (isSelf)
            {
                RankMySpecialBg.gameObject.SetActive(true);
            }
            else
            {
                RankMySpecialBg.gameObject.SetActive(false);
            }

            RankSpr.gameObject.SetActive(false);
            RankLabel.gameObject.SetActive(true);
            RankLabel.text = rankIndex.ToString();
        }

        if (objType != 3)
        {
            // The tag prefix appears only when a tag exists; alliance rows always show
            // "(tag)name".
            PlayerName.text = !string.IsNullOrEmpty(ranker.aliance_tag) ? "(" + ranker.aliance_tag + ")" + ranker.role_name : ranker.role_name;
            PlayerNum.text = ((int)ranker.value).ToString();
        }
        else
        {
            PlayerName.text = "(" + ranker.aliance_tag + ")" + ranker.aliance_name;
            PlayerNum.text = ((int)ranker.value).ToString();
        }
    }

    private string GetRankSpr(int rank)
    {
        string result = string.Empty;
        switch (rank)
        {
            case 1:
                result = "PHB-No1";
                break;
            case 2:
                result = "PHB-No2";
                break;
            case 3:
                result = "PHB-No3";
                break;
        }
        return result;
    }
    /// <summary>
    /// White for ranks 1 to 3 with alpha 255, 180 and 122 out of 255.
    /// </summary>
    private Color GetRankSpecialBg(int rank)
    {
        Color result = Color.white;
        switch (rank)
        {
            case 1:
                result = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 1.0f);
                break;
            case 2:
                result = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 180.0f / 255.0f);
                break;
            case 3:
                result = new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 122 / 255.0f);
                break;
        }
        return result;
    }
    public void OnClickPlayerIcon()
    {
        // Clicking the player's own row does nothing; the check compares role IDs, even on
        // alliance rows.
        if (curPlayerRoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            if (_objType != 3)
            {
                GameObject ROAtrbuteOB = WorldUIMain.Instance.OpenWindows("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
                ROAtrbuteOB.GetComponent<RoleOtherAttrbute>().InitOtherAttrbute(curPlayerRoleId, curPlayerUserId,true, true);
            }
            else
            {
                // The overlay is closed in S2CAllianceOtherInfoSuccess once a reply with the
                // matching alliance ID arrives.
                LittleLoading.Open(10);
                GameSendMsg.AllianceShowOtherInfo(curAllianceId, Singleton<Game>.Instance.ClientRoleInfo.serverId);
            }
            
        }
    }
    /// <summary>
    /// 返回查看联盟信息
    /// </summary>
    /// <param name="alliance"></param>
    private void S2CAllianceOtherInfoSuccess(PBAlliance alliance)
    {
        // Every enabled row receives the event, so the alliance ID filters out replies meant for
        // other rows.
        if (curAllianceId == alliance.id)
        {
            LittleLoading.Close();
            GameObject ROAtrbuteOB = WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceInformation");
            AllianceInformation obj = ROAtrbuteOB.GetComponent<AllianceInformation>();
            obj.InitAllianceInfo(alliance, 1);
        }
    }
}
