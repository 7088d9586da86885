/*
 * Displays one title slot of the miracle naming screen from a shared MiracleSingInfo record.
 * SetNormalInfo refreshes the record from its Title table row and hides the player name.
 * SetChangeInfo shows the player name already stored in the record. Both then call SetInfo, which
 * applies the record to the widgets. OnClicks passes the same record to MiracleNameUI, either to
 * rename or to show one of two info popups.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// The same instance is handed to the MiracleNameUI popups. Changes made there are visible to this
/// slot.
/// </summary>
public class MiracleSingInfo
{
    public int titleId;
    public long roleId;
    /// <summary>
    /// The Title table row that SetNormalInfo reads name, info, sort value and icon from. It must
    /// be set before SetNormalInfo is called.
    /// </summary>
    public ExlRow line;
    public string titleName;
    public string titleInfo;
    public string titleSort;
    public string Res;
    public string playerName = null;
    /// <summary>
    /// Chooses which decoration SetInfo shows. True shows OffZhuangShi and false shows
    /// LoseZhuangShi, and exactly one of them is active after each call.
    /// </summary>
    public bool isOff = false;
    public long playerID;
    /// <summary>
    /// Controls whether SetInfo shows the player name and frame. It also decides which popup
    /// OnClicks opens.
    /// </summary>
    public bool IsOpenName = false;
    public long nameCD = 0;
    public IMiracleName miracleName;
}

public class MiracleSinglePre : MonoBehaviour
{
    public MiracleSingInfo miracleSingInfo;
    public IMiracleName miracleName;
    public ExlRow line;

    public UITexture Icon;
    public UILabel MiracleName;
    public UILabel PlayerName;
    public UISprite BgKuang;
    public GameObject OffZhuangShi;
    public GameObject LoseZhuangShi;

    public UISprite bgLift;
    public UISprite bgCenter;
    public UISprite bgRight;
    public UISprite[] AllBg;

    private GameObject noPlayerInfoPre;
    private GameObject PlayerInfoPre;

    private GameObject parent; 
     
    private MiracleChangeInfo noPlayerInfo;
    private MiracleChangeInfo PlayerInfo;

    /// <summary>
    /// The parent is looked up only once. The two popup prefabs are loaded again on every enable.
    /// </summary>
    void OnEnable()
    {
        if (parent == null)
        {
            parent = WorldUIMain.Instance.BottomUI;
        }

        noPlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop");

        PlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiraclePlayerInfoPop");
    }

    /// <summary>
    /// Hides every background sprite in AllBg. Nothing here reactivates them.
    /// </summary>
    public void SetBgPos()
    {
        for(int i =0;i<AllBg.Length;i++)
        {
            AllBg[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears playerName before SetInfo, so a later SetChangeInfo shows no name unless playerName
    /// is assigned again.
    /// </summary>
    public void SetNormalInfo()
    {
        miracleSingInfo.playerName = null;
        miracleSingInfo.titleName = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleName).ToString());
        miracleSingInfo.titleInfo = ExlDataMgr.GetTranslation(miracleSingInfo.line.GetRowField(ExlField_Title.TitleInfo).ToString());
        miracleSingInfo.titleSort = miracleSingInfo.line.GetRowField(ExlField_Title.Array).ToString();
        miracleSingInfo.Res = miracleSingInfo.line.GetRowField(ExlField_Title.Res).ToString();
        miracleSingInfo.IsOpenName =false;
        SetInfo();
    }

    public void SetChangeInfo()
    {
        miracleSingInfo.IsOpenName = true;
        SetInfo();
    }

    /// <summary>
    /// The activeSelf checks avoid redundant SetActive calls. BgKuang may be left unassigned
    /// because it is null-checked, while PlayerName, OffZhuangShi and LoseZhuangShi must be set.
    /// </summary>
    public void SetInfo()
    {
        Icon.mainTexture = GameAssetCache.LoadTexture(miracleSingInfo.Res);
        MiracleName.text = miracleSingInfo.titleName;
        if (miracleSingInfo.IsOpenName)
        {
            if (!PlayerName.gameObject.activeSelf)
                PlayerName.gameObject.SetActive(true);
            PlayerName.text = miracleSingInfo.playerName;
            if (BgKuang != null && !BgKuang.gameObject.activeSelf)
            {
                BgKuang.gameObject.SetActive(true);
            }
        }
        else
        {
            if (BgKuang != null && BgKuang.gameObject.activeSelf)
            {
                BgKuang.gameObject.SetActive(false);
            }
            if (PlayerName.gameObject.activeSelf)
                PlayerName.gameObject.SetActive(false);
            
        }
        if (miracleSingInfo.isOff)
        {
            if (!OffZhuangShi.activeSelf)
            {
                OffZhuangShi.SetActive(true);
            }
            if (LoseZhuangShi.activeSelf)
            {
                LoseZhuangShi.SetActive(false);
            }
        }
        else
        {
            if (OffZhuangShi.activeSelf)
            {
                OffZhuangShi.SetActive(false);
            }
            if (!LoseZhuangShi.activeSelf)
            {
                LoseZhuangShi.SetActive(true);
            }
        }
    }

    public void OnClicks()
    {
        
        // A client whose title is 1 gets the rename flow only when MiracleMgr.IsOtherInfo is 1.
        // WorldMiralceUI sets IsOtherInfo to 0 before opening the naming screen, which routes
        // clicks to the info popups.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1 && Game.MiracleMgr.IsOtherInfo ==1)
        {
            MiracleNameUI.Single.changerName(miracleSingInfo);
        }
        else
        {
            if (!miracleSingInfo.IsOpenName)
            {
                // The record is assigned before InitInfo so the popup builds from this slot's data
                // before it is shown.
                MiracleNameUI.Single.noPlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.noPlayerInfo.InitInfo();
                MiracleNameUI.Single.noPlayerInfo.gameObject.SetActive(true);
            }
            else
            {
                MiracleNameUI.Single.PlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.PlayerInfo.InitInfo();
                MiracleNameUI.Single.PlayerInfo.gameObject.SetActive(true);
            }
        }
    }
}
