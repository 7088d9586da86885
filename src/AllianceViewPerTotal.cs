/*
 * Builds the permission view as five collapsible rank sections and animates their opening and
 * closing. InitViewPer fills each section from the alliance limit table through
 * SetRankPermissions, which creates one row prefab per visible permission, then lays out the outer
 * table. Each OnClickPlayTween handler flips its own open flag, turns that section's arrow and
 * plays that section's tween. PlayTweenFinish lays out the outer table again and resets the scroll
 * view once a tween ends.
 */
using UnityEngine;

public class AllianceViewPerTotal : MonoBehaviour
{
    public GameObject GridParent;                //五个页签的父节点
    public GameObject Rank5Parent;               //l领袖
    public GameObject Rank4Parent;               //将军
    public GameObject Rank3Parent;               //士官
    public GameObject Rank2Parent;               //士兵
    public GameObject Rank1Parent;               //列兵
    public UISprite Rank5Arrow;                  //page1的箭头
    public UISprite Rank4Arrow;                  //page2的箭头
    public UISprite Rank3Arrow;                  //page3的箭头
    public UISprite Rank2Arrow;                  //page4的箭头
    public UISprite Rank1Arrow;                  //page5的箭头
    public UIPlayTween uiPlayTween5;             //page1的 播放动画 脚本
    public UIPlayTween uiPlayTween4;             //page2的 播放动画 脚本 
    public UIPlayTween uiPlayTween3;             //page3的 播放动画 脚本 
    public UIPlayTween uiPlayTween2;             //page4的 播放动画 脚本 
    public UIPlayTween uiPlayTween1;             //page5的 播放动画 脚本 

    private AllianceViewPermissions ViewPer;     //父脚本对于自己的引用
    private GameObject PermissionsListPrefab;    //权限一行的prafab   
    /// <summary>
    /// Each flag starts false, meaning the section is closed; a click toggles it and picks the
    /// arrow direction.
    /// </summary>
    private bool isOnClick1;               //记录页签的打开、关闭状态
    private bool isOnClick2;               //记录页签的打开、关闭状态
    private bool isOnClick3;               //记录页签的打开、关闭状态
    private bool isOnClick4;               //记录页签的打开、关闭状态
    private bool isOnClick5;               //记录页签的打开、关闭状态

    void Awake()
    {
        // Loaded once and reused for every row created in SetRankPermissions, so InitViewPer has
        // to run after Awake.
        PermissionsListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceViewPermissionsList", false, true, true) as GameObject;
    }

    //根据服务器数据 生成5个阶层的权限表 及其 表下内容
    public void InitViewPer()
    {
        //设置五个页签上 特定权限 
        for (int nPageNum = 0; nPageNum < 5; nPageNum++)
        {
            // Page 0 maps to rank 5 and page 4 to rank 1, so sections run from highest to lowest
            // rank; for example nPageNum 1 fills Rank4Parent with rank 4 permissions.
            if (nPageNum == 0) //领袖
            {
                SetRankPermissions(5, Rank5Parent);
            }
            else if (nPageNum == 1) //将军
            {
                SetRankPermissions(4, Rank4Parent);
            }
            else if (nPageNum == 2) //士官
            {
                SetRankPermissions(3, Rank3Parent);
            }
            else if (nPageNum == 3) //士兵
            {
                SetRankPermissions(2, Rank2Parent);
            }
            else if (nPageNum == 4) //列兵
            {
                SetRankPermissions(1, Rank1Parent);
            }
        }

        // Laid out after all five sections are filled, since each section's height depends on the
        // rows added to it.
        GridParent.GetComponent<UITable>().Reposition();
    }

    //根据职位  设置该职位权限  rank 是根据 权限表的职位名称，而非说明文档
    //为每个 权限设置 prafab 
    void SetRankPermissions(int rank, GameObject parent)
    {
        // count numbers only the rows actually shown, so it drives both the object name and the
        // alternating row background.
        int count = 0;
        //auth_base 表格下有多少个 rank字段
        for (int nRow = 0; nRow <= ExlDataMgr.AllianceLimit.GetRowCount(); ++nRow)
        {
            //获取权限表每一行数据
            ExlRow line = ExlDataMgr.AllianceLimit.GetRowByIndex(nRow);
            // Missing rows are skipped, so they create no row and do not advance count.
            if (line == null)
            {
                continue;
            }

            //authority表 show_1 列数据 客户端需要显示  则检测限制 
            int permission = int.Parse(line.GetRowField(ExlField_AllianceLimit.show_1).ToString());
            // Only rows whose show_1 field parses to 1 are shown; int.Parse throws if that field
            // is not a number.
            if (permission != 1)
            {
                continue;
            }

            GameObject obj = NGUITools.AddChild(parent, PermissionsListPrefab);
            // The count is padded to two digits, e.g. count 3 gives persion103.
            obj.name = "persion1" + string.Format("{0:d2}", count);
            // The limit lookup takes nRow + 1 as the row number together with the rank; the row
            // view treats a result of 0 as not granted and any other value as granted.
            int limintLevel = ExlField_AllianceLimit.GetAllianceLimitRank(nRow + 1, rank);
            AllianceViewPermissionsList viewPerList = obj.GetComponent<AllianceViewPermissionsList>();
            viewPerList.InitViewPermissions(line, limintLevel, count);
            ++count;
        }
        parent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Closed to open turns the arrow from 0 to -90 degrees around Z and open to closed turns it
    /// back, over 0.2 seconds; the from and to values set after Begin replace the identity target
    /// passed to it.
    /// </summary>
    void OnClickPlayTween5()
    {
        if (!isOnClick5)
        {
            isOnClick5 = true;
            TweenRotation trp = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, 0);
            trp.to = new Vector3(0, 0, -90);
            uiPlayTween5.Play(true);
        }
        else
        {
            isOnClick5 = false;
            TweenRotation trp = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, -90);
            trp.to = new Vector3(0, 0, 0);
            uiPlayTween5.Play(true);
        }
    }
    /// <summary>
    /// Same toggle as OnClickPlayTween5, for the rank 4 section with its own flag, arrow and tween.
    /// </summary>
    void OnClickPlayTween4()
    {
        if (!isOnClick4)
        {
            isOnClick4 = true;
            TweenRotation trp = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, 0);
            trp.to = new Vector3(0, 0, -90);
            uiPlayTween4.Play(true);
        }
        else
        {
            isOnClick4 = false;
            TweenRotation trp = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, -90);
            trp.to = new Vector3(0, 0, 0);
            uiPlayTween4.Play(true);
        }
    }
    /// <summary>
    /// Same toggle for the rank 3 section.
    /// </summary>
    void OnClickPlayTween3()
    {
        if (!isOnClick3)
        {
            isOnClick3 = true;
            TweenRotation trp = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, 0);
            trp.to = new Vector3(0, 0, -90);
            uiPlayTween3.Play(true);
        }
        else
        {
            isOnClick3 = false;
            TweenRotation trp = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, -90);
            trp.to = new Vector3(0, 0, 0);
            uiPlayTween3.Play(true);
        }
    }
    /// <summary>
    /// Same toggle for the rank 2 section.
    /// </summary>
    void OnClickPlayTween2()
    {
        if (!isOnClick2)
        {
            isOnClick2 = true;
            TweenRotation trp = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, 0);
            trp.to = new Vector3(0, 0, -90);
            uiPlayTween2.Play(true);
        }
        else
        {
            isOnClick2 = false;
            TweenRotation trp = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, -90);
            trp.to = new Vector3(0, 0, 0);
            uiPlayTween2.Play(true);
        }
    }
    /// <summary>
    /// Same toggle for the rank 1 section, except that closing it passes false to Play.
    /// </summary>
    void OnClickPlayTween1()
    {
        if (!isOnClick1)
        {
            isOnClick1 = true;
            TweenRotation trp = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, 0);
            trp.to = new Vector3(0, 0, -90);
            uiPlayTween1.Play(true);
        }
        else
        {
            isOnClick1 = false;
            TweenRotation trp = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            trp.from = new Vector3(0, 0, -90);
            trp.to = new Vector3(0, 0, 0);
            uiPlayTween1.Play(false);
        }
    }

    /// <summary>
    /// Lays out the outer table again and snaps the scroll view back, so sections below a resized
    /// one move to fit; the grid's direct parent must carry a UIScrollView.
    /// </summary>
    public void PlayTweenFinish()
    {
        GridParent.GetComponent<UITable>().Reposition();
        GridParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
