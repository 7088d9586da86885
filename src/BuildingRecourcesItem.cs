/*
 * Shows one requirement entry: either a prerequisite building with its level, or a resource cost
 * compared against the amount held locally.
 */
using UnityEngine;

public class BuildingRecourcesItem : MonoBehaviour
{
    public UILabel buildingName;
    public UILabel buildingLv;
    public UITexture Icon;
    public UILabel BuildingRecourceNum;
    public GameObject buildingObj;
    public GameObject buildingRecourcesObj;// 建筑升级或者建造所需要消耗资源的信息节点




    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void InitBuildingRequire(int buildingID, int level)
    {

        // Hides the resource node; if the building row is missing, the method returns and the
        // labels are left unchanged.
        buildingRecourcesObj.SetActive(false);

        ExlRow row = ExlDataMgr.Building.GetRowById(buildingID);
        if (row == null)
        {
            return;
        }
        string title = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_Building.BuildingName));


        buildingName.text = title + " " + ExlDataMgr.GetText(2000051);
        buildingLv.text = level.ToString();
    }
    public void InitResoureceRequire(ResourceType type,
        int count)
    {
        buildingObj.SetActive(false);
        buildingRecourcesObj.SetActive(true);


        long localRes = 0;
        string iconPath = string.Empty;



        // Any other type leaves the local amount at 0 and the icon path empty.
        switch (type)
        {
            case ResourceType.ESilver:
                localRes = Game.LocalResMgr.GetLocalSilver();
                iconPath = "Textures/Item/ICON-DJ-you";
                break;
            case ResourceType.EStone:
                localRes = Game.LocalResMgr.GetLocalStone();
                iconPath = "Textures/Item/ICON-DJ-shiyou";
                break;
            case ResourceType.EWood:
                localRes = Game.LocalResMgr.GetLocalWood();
                iconPath = "Textures/Item/ICON-DJ-dianli";
                break;
            default:
                break;

        }

        //是否足够
        bool isEnough = (localRes >= count);
        // Enough stock shows white text with a color tag prefix; a shortfall colors red the first
        // UIWidget found on the label or its children.
        if (isEnough)
        {
            BuildingRecourceNum.color = Color.white;
            BuildingRecourceNum.text = "[3C160E]"
                + GameCoinUtil.CoinFormat(localRes) + "/" + GameCoinUtil.CoinFormat(count);
        }
        else
        {
            BuildingRecourceNum.GetComponentInChildren<UIWidget>().color = Color.red;
            BuildingRecourceNum.text = GameCoinUtil.CoinFormat(localRes) + "/" + GameCoinUtil.CoinFormat(count);
        }
        Icon.mainTexture = GameAssetCache.LoadTexture(iconPath) as Texture;


    }

}
