/*
 * Fills a single permission panel for one rank: a caption chosen by rank, then one row per table
 * entry, each showing whether that rank holds the permission. Unlike the sectioned view, every
 * non-null row is listed with no show_1 filter. Each new row is wired to the panel's scroll view
 * so that dragging a row scrolls the list.
 */
using UnityEngine;

public class AllianceViewPermissions : MonoBehaviour
{
    public UILabel TishiKuangLab;                   //一行字  用来放置 proto的文字编号
    public UITexture RankIcon;                      //职位图标
    public GameObject ViewPermissParents;           //所有该职位权限行 父节点
    private GameObject PermissionsListPrefab;       //页签里大框中 显示权限的每一行权限单条

    void Awake()
    {
        PermissionsListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceViewPermissionsList", false, true, true) as GameObject;
    }

	void Start ()
    {
	
	}

    //通过权限表格 设置权限查看的单条内容 
    //后续策划方 要改动 权限表格内 显示那些职位， 则也需要改动这里
    public void InitAViewPermissions(int rank)
    {
        // Rank 1 shows text 145 and rank 5 shows text 141, counting down between them; any other
        // rank leaves the label as it is.
        switch (rank)
        {
            case 1:
                TishiKuangLab.text = ExlDataMgr.GetText(145);
                break;
            case 2:
                TishiKuangLab.text = ExlDataMgr.GetText(144);
                break;
            case 3:
                TishiKuangLab.text = ExlDataMgr.GetText(143);
                break;
            case 4:
                TishiKuangLab.text = ExlDataMgr.GetText(142);
                break;
            case 5:
                TishiKuangLab.text = ExlDataMgr.GetText(141);
                break;
        }

        //auth_base 表格下有多少个 rank字段
        for (int nRow = 0; nRow <= ExlDataMgr.AllianceLimit.GetRowCount(); ++nRow)
        {
            //获取权限表每一行数据
            ExlRow line = ExlDataMgr.AllianceLimit.GetRowByIndex(nRow);
            if (line == null)
            {
                continue;
            }

            GameObject gameObject = NGUITools.AddChild(ViewPermissParents, PermissionsListPrefab);
            UIDragScrollView dragScrollPar = gameObject.GetComponent<UIDragScrollView>();
            // The scroll view is taken from the parent of the rows' container, so the container
            // must sit directly under the UIScrollView object.
            dragScrollPar.scrollView = ViewPermissParents.transform.parent.gameObject.GetComponent<UIScrollView>();

            int limintLevel = ExlField_AllianceLimit.GetAllianceLimitRank(nRow + 1, rank);
            AllianceViewPermissionsList viewPerList = gameObject.GetComponent<AllianceViewPermissionsList>();
            // No index is passed, so it defaults to 0 and every row in this panel gets the
            // even-row background.
            viewPerList.InitViewPermissions(line, limintLevel);
                
        }
    }
}
