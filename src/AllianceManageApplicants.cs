/*
 * Lists join applicants for the alliance and shows the recruitment toggle. Start loads the row
 * prefab, requests the apply list and subscribes to the responses. InitManageApplicants then
 * rebuilds the rows from Game.AlliancesMgr.ApplicantsInvites, using a pool that ClearChild hides
 * and GetFreeInviteList reuses. A reject operation removes the applicant locally and rebuilds the
 * list. The recruitment toggle sends an operate request, and the recruit-change event moves the
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
using KSFramework;

public class AllianceManageApplicants : MonoBehaviour
{
    public GameObject ApplicantsParents;
    public UILabel StateLabal;
    public GameObject StateFlag;
    public UISprite StateBgSpr;
    public UILabel TipLab;

    /// <summary>
    /// Row prefab loaded in Start; GetFreeInviteList instantiates it only when no pooled row is
    /// free.
    /// </summary>
    private GameObject ApplicantsPrefab = null;

    /// <summary>
    /// True only during the first InitAllianceOpenRecruitment call from Start, so the flag is
    /// placed directly there instead of tweened.
    /// </summary>
    private bool isFirst = true;

    void Awake()
    {
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(115));
    }
    /// <summary>
    /// Sends the apply-list request and shows loading; InitManageApplicants closes it when
    /// AllianceApplyListResp fires.
    /// </summary>
    void Start()
    {
        ApplicantsPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageApplicantList");
        GameSendMsg.AllianceGetApplyList();
        LittleLoading.Open(10);
        Singleton<Game>.Instance.AllianceApplyListResp += InitManageApplicants;
        Singleton<Game>.Instance.AllianceOptResp += S2CApplyResp;
        Singleton<Game>.Instance.AllianceChangeRecruitSuccess += InitAllianceOpenRecruitment;

        InitAllianceOpenRecruitment();
        isFirst = false;
    }

    /// <summary>
    /// Pool of row components; rows are hidden and reused here, never destroyed.
    /// </summary>
    private List<AllianceManageInvitesList> totalInviteList = new List<AllianceManageInvitesList>();

    void OnDestroy()
    {
        Game.Instance.AllianceApplyListResp -= InitManageApplicants;
        Game.Instance.AllianceOptResp -= S2CApplyResp;
        Game.Instance.AllianceChangeRecruitSuccess -= InitAllianceOpenRecruitment;
    }

    /// <summary>
    /// recruit_state 0 puts the flag at x -30 with text 163, and any other value puts it at x 35
    /// with text 164. After the first call the flag slides between these positions over 0.1 s.
    /// </summary>
    private void InitAllianceOpenRecruitment()
    {
        LittleLoading.Close();
        if (Game.AlliancesMgr.AllianceInfo.recruit_state == 0)
        {
            StateLabal.text = ExlDataMgr.GetText(163);
            if (isFirst == true)
            {
                StateFlag.transform.localPosition = new Vector3(-30, 0, 0);
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(35, 0, 0);
                tp.to = new Vector3(-30, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
        }
        else
        {
            StateLabal.text = ExlDataMgr.GetText(164);
            if (isFirst == true)
            {
                StateFlag.transform.localPosition = new Vector3(35, 0, 0);
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(-30, 0, 0);
                tp.to = new Vector3(35, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
        }
    }

    /// <summary>
    /// Only reject operations are handled: the matching applicant is removed and the list rebuilt.
    /// The break straight after Remove is required, because continuing a foreach over a modified
    /// List throws InvalidOperationException.
    /// </summary>
    private void S2CApplyResp(S2CAllianceOperate ays) 
    {
        if (ays.opt_type == (int) PBAllianceOptType.ALLIANCEOPT_REJECT )
        {
            foreach (PBPlayerInfo ApplicantsInvitesInfo in Game.AlliancesMgr.ApplicantsInvites)
            {
                if (ApplicantsInvitesInfo.role_id == ays.be_opt_role_id)
                {
                    Game.AlliancesMgr.ApplicantsInvites.Remove(ApplicantsInvitesInfo);
                    InitManageApplicants();    //刷新  
                    break;
                }
            }
        }
    }

    //入盟请求列表
    void ClearChild()
    { 

        // Hides every child of ApplicantsParents, so the rebuild reactivates only as many pooled
        // rows as there are applicants.
        if (ApplicantsParents.transform.childCount > 0)
        {
            for (int i = 0; i < ApplicantsParents.transform.childCount; i++)
            {
                ApplicantsParents.transform.GetChild(i).gameObject.SetActive(false);
            }             
        }
    }
    /// <summary>
    /// Rebuilds the visible list. An empty ApplicantsInvites shows TipLab; otherwise each applicant
    /// fills a pooled row, and UITable.Reposition then lays out the active rows.
    /// </summary>
    private void InitManageApplicants()
    {
        ClearChild();
        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        if (Game.AlliancesMgr.ApplicantsInvites.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
        }
        int i = 0;
        foreach (PBPlayerInfo info in Game.AlliancesMgr.ApplicantsInvites)
        {
            AllianceManageInvitesList manageInvitesList = GetFreeInviteList();
            manageInvitesList.InitManageInvitesList(info, 2);
            i++;
        }

        ApplicantsParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled row after reactivating it; when none is free, it adds a
    /// new child from ApplicantsPrefab and adds it to the pool.
    /// </summary>
    private AllianceManageInvitesList GetFreeInviteList()
    {
        foreach (AllianceManageInvitesList allianceManageInvitesList in totalInviteList)
        {
            if (allianceManageInvitesList != null && !allianceManageInvitesList.gameObject.activeSelf)
            {
                allianceManageInvitesList.gameObject.SetActive(true);
                return allianceManageInvitesList;
            }
        }
        GameObject apply = NGUITools.AddChild(ApplicantsParents, ApplicantsPrefab);
        AllianceManageInvitesList allianceManageInvitesList2 = apply.GetComponent<AllianceManageInvitesList>();
        totalInviteList.Add(allianceManageInvitesList2);
        return allianceManageInvitesList2;
    }
	#region Btn

	/// <summary>
	/// Sends alliance operation 8 with empty arguments; the loading opened here is closed by
	/// InitAllianceOpenRecruitment when AllianceChangeRecruitSuccess fires.
	/// </summary>
	public void OnClickChangeRecruitment()
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SAllianceOperate(8, 0, "", "", null, "", null);
    }

    public void OnClickInvite()
    {
        WorldUIMain.Instance.OpenWindows("Prefabs/Alliance/AllianceManageInvite", false);
    }
    #endregion
}
