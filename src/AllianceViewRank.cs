/*
 * Shows five rank buttons, and each one opens the permission panel for one rank. Awake sets the
 * title text of the child title component. Each ClickRank handler opens the panel through
 * CreatPermissionObj, then fills it with its own rank number.
 */
using UnityEngine;

public class AllianceViewRank : MonoBehaviour
{
    private AllianceViewPermissions permission;       //点击 查看权限 图标  产生的权限父节点  其管理 单条权限内容

    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(125));
    }

    void Start()
    {
    }

    void Update()
    {
    }

    //创建某个权限 节点（下分各个行节点 子节点）
    void CreatPermissionObj()
    {
        GameObject gameObject = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/Alliance/AllianceViewPermissions");
        if (gameObject == null)
        {
            return;
        }
        // The reference is overwritten on each successful open, so only the most recently opened
        // panel is kept.
        permission = gameObject.GetComponent<AllianceViewPermissions>();
    }

    void ClickRank1()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(1); 
    }

    void ClickRank2()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(2); 
    }

    void ClickRank3()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(3); 
    }

    void ClickRank4()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(4); 
    }

    void ClickRank5()
    {
        CreatPermissionObj();
        permission.InitAViewPermissions(5); 
    }
}
