/*
 * One row prefab used in two modes. InitHistroyTitle shows the title part and hides the ranker
 * part and both highlight backgrounds. InitHistroyItem does the reverse and fills in the rank, the
 * highlight, the name and the value. Each call sets both parts, so a row can switch from one mode
 * to the other.
 */
using UnityEngine;
using net_pb;

public class ActivityHistroyItem : MonoBehaviour
{
    public GameObject TitleObj;
    public UILabel TypeNameLab;
    public UILabel TimeLabel;
    public GameObject PlayerItemObj;
    public UILabel rankLabel;
    public UISprite rankSprite;
    public UILabel PlayerNameLab;
    public UILabel PlayerPointLab;
    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;

    private int obnum;
    int _rank;


    // Use this for initialization
    void Start()
    {

    }
    public void InitHistroyTitle(string activityName, string time)
    {
        TitleObj.SetActive(true);
        PlayerItemObj.SetActive(false);
        RankMySpecialBg.gameObject.SetActive(false);
        RankOtherSpecialBg.gameObject.SetActive(false);
        TypeNameLab.text = activityName;
        TimeLabel.text = time;
    }
    public void InitHistroyItem(int rankIndex, PBRanker ranker, int ob, bool isSelf = false)
    {
        _rank = rankIndex;
        obnum = ob;
        // The top three get a medal sprite; rows of other players also get a tinted background
        // whose alpha drops with rank, while the player's own row uses its own highlight.
        if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
        {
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

            rankSprite.gameObject.SetActive(true);
            rankLabel.gameObject.SetActive(false);
            rankSprite.spriteName = GetRankSpr(rankIndex);

        }
        else
        {
            // Below third place only the rank number and, for the player's own row, the own
            // highlight are shown.
            RankOtherSpecialBg.gameObject.SetActive(false);
            if (isSelf)
            {
                RankMySpecialBg.gameObject.SetActive(true);
            }
            else
            {
                RankMySpecialBg.gameObject.SetActive(false);
            }

            rankSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);
            rankLabel.text = rankIndex.ToString();
        }
        TitleObj.SetActive(false);
        PlayerItemObj.SetActive(true);

        // Object type 3 rows show the alliance tag and alliance name. Other rows show the role
        // name, prefixed with the tag in parentheses only when a tag exists: tag "ABC" with role
        // "Knight" gives "(ABC)Knight".
        if (ob != 3)
        {
            PlayerNameLab.text = !string.IsNullOrEmpty(ranker.aliance_tag) ? "(" + ranker.aliance_tag + ")" + ranker.role_name : ranker.role_name;
            PlayerPointLab.text = ((int)ranker.value).ToString();
        }
        else
        {
            PlayerNameLab.text = "(" + ranker.aliance_tag + ")" + ranker.aliance_name;
            PlayerPointLab.text = ((int)ranker.value).ToString();
        }
    }

    /// <summary>
    /// Returns an empty sprite name for any rank outside 1 to 3.
    /// </summary>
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
    /// The same blue for ranks 1 to 3 with alpha 255, 185 and 150 out of 255; other ranks get
    /// white, though callers only pass 1 to 3.
    /// </summary>
    private Color GetRankSpecialBg(int rank)
    {
        Color result = Color.white;
        switch (rank)
        {
            case 1:
                result = new Color(95 / 255.0f, 182 / 255.0f, 234 / 255.0f, 1.0f);
                break;
            case 2:
                result = new Color(95 / 255.0f, 182 / 255.0f, 234 / 255.0f, 185.0f / 255.0f);
                break;
            case 3:
                result = new Color(95 / 255.0f, 182 / 255.0f, 234 / 255.0f, 150 / 255.0f);
                break;
        }
        return result;
    }
}
