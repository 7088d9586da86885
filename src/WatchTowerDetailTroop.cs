/*
 * Fills the carrier-and-escort display of a watch-tower detail from server data, and shows more as
 * the tower level rises. Init looks up the carrier's table row. At tower level 11 and above it
 * sets the name, head texture, background tint and quality icon. At 15 and above it also adds the
 * carrier level, the health bar and the sub-ship sprites. A type of 4 skips the carrier part
 * entirely. For every type, each troop entry is handed to the SubShip slot chosen by its grid id.
 * GetCvColor turns a quality value into the dark background tint used behind the carrier.
 */
using UnityEngine;
using System.Collections.Generic;

public class WatchTowerDetailTroop : MonoBehaviour
{
    public UISprite CVBg;
    public UISprite CVToumingUp;
    public UISprite CVToumingDown;
    public UITexture CVHead;
    public UILabel CVName;
    public UILabel CVLv;
    public UILabel CVNames;
    public UISprite Icons;
    public UISlider CVHealthBar;
    public GameObject[] SubShip;
    /// <summary>
    /// //  拿到初始化数据
    /// </summary>
    public void Init(int type, int level, net_pb.S2CAirCraftCarrierMini cv, List<net_pb.S2CGridWarShip> troopList)
    {
        // For type 4 only the troop loop at the end runs, so the carrier widgets keep whatever
        // state the prefab gave them.
        if (type!=4)
        {
            int id = cv.infoId;
            // BodyRes from this row is the texture path; both level branches load the head from
            // it.
            ExlRow rowById = ExlDataMgr.CVData.GetRowById(id);
            string cvHead = rowById.GetRowField(ExlField_CVData.BodyRes).ToString();

            // Both thresholds are inclusive. Below 11 no carrier widget is touched. From 11 to 14
            // the name, head, tint and icon are set. At 15 and above the inner block then
            // overwrites the name and adds health.
            if (level>=11)
            {
                if (CVName != null)
                {
                    CVName.gameObject.SetActive(true);

                    CVName.text = ExlField_CVData.GetName(cv.infoId);  // 名称
                    CVName.color = Game.DockMgr.GetQualityColor(ExlField_CVData.GetQuality(cv.infoId) );
                }

                if (CVHead != null)
                {
                    CVHead.mainTexture = GameAssetCache.LoadTexture(cvHead);
                }
                if (CVBg!=null)
                {
                    CVBg.color =  GetCvColor(ExlField_CVData.GetQuality(cv.infoId));
                }
                if (Icons!=null)
                {
                    // The icon sprite is chosen here but the object is deactivated. The level-15
                    // branch deactivates it again, so in this code the icon never ends up visible.
                    Icons.gameObject.SetActive(false);
                    Icons.spriteName = Game.DockMgr.GetqualityIcon(ExlField_CVData.GetQuality(cv.infoId));
                }

                if (CVHealthBar != null)
                {
                    // The health bar stays hidden from level 11 to 14; only the level-15 branch
                    // turns it on and fills it.
                    CVHealthBar.gameObject.SetActive(false);
                }
               
                if (level>=15)
                {
                    if (CVName != null)
                    {
                        int qualitys = ExlField_CVData.GetQuality(cv.infoId);
                        if (!CVName.gameObject.activeSelf)
                        {
                            CVName.gameObject.SetActive(true);
                        }
                        // Replaces the plain name set above with "<carrier level> <name> <text
                        // 2000051>", keeping the quality colour.
                        CVName.text = cv.level + " " + ExlField_CVData.GetName(cv.infoId) + " " + ExlDataMgr.GetText(2000051);  // 名称
                        CVName.color = Game.DockMgr.GetQualityColor(ExlField_CVData.GetQuality(cv.infoId));
                        
                        if (CVHead !=null)
                        {
                            CVHead.mainTexture = GameAssetCache.LoadTexture(cvHead);
                        }

                        // Like the other widgets, Icons is null-checked here.
                        if (Icons != null)
                        {
                            Icons.spriteName = Game.DockMgr.GetqualityIcon(qualitys);
                        }
                        
                        int curentBlood = cv.currentHp;
                        long sumBlood = ExlField_CVData.GetHpRealValue(cv.infoId,  cv.level);
                        if (CVHealthBar != null)
                        {
                            CVHealthBar.gameObject.SetActive(true);
                            // Multiplying by 1f forces float division instead of integer division;
                            // for example, 600 current of 1200 maximum gives 0.5.
                            CVHealthBar.value = ((curentBlood * 1f) / (sumBlood * 1f));
                        }

                      
                    }
                    if (Icons!=null)
                    {
                        Icons.gameObject.SetActive(false);
                    }
                   
                    // At level 15 and above every sub-ship slot gets SetSprActivity(true) before
                    // the troop data is applied.
                    for (int i = 0; i < SubShip.Length; i++)
                    {
                        SubShip[i].GetComponent<WatchTowerSubShip>().SetSprActivity(true);
                    }
                }

            }
        }
        // Slot index is gridId minus 4, so grid id 4 fills SubShip[0] and 5 fills SubShip[1]. A
        // gridId outside 4 to 3+SubShip.Length throws IndexOutOfRangeException.
        foreach (var item in troopList)
        {
            SubShip[item.gridId-4].GetComponent<WatchTowerSubShip>().Init(item, level, type);          
        }
    }

    /// <summary>
    /// Returns a dark RGB tint per quality; for example, Blue gives (38, 68, 96)/255. Any quality
    /// not listed falls through to white.
    /// </summary>
    public static Color GetCvColor(int Cvquality)
    {
        Color mColor = Color.white;
        switch (Cvquality)
        {
            case (int)EntityEnumDesc.Quality.Green:  // 绿色
                mColor = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                break;
            case (int)EntityEnumDesc.Quality.Blue: // 蓝色
                mColor = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                break;
            case (int)EntityEnumDesc.Quality.Purple:  // 紫色
                mColor = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                break;
            case (int)EntityEnumDesc.Quality.Yellow: // 黄色
                mColor = new Color(84f / 255f, 63f / 255f, 25f / 255f);
                break;
        }
        return mColor ;
    }

}
