/*
 * Shows another role's hero in a panel: a small common title added on Awake, plus the hero's
 * level, experience progress and body image. InitHero is called by the profile view with the
 * server's hero reply. It sets the labels and slider, then InitHeroPhoto looks the avatar up in
 * the HeroImage table, and HeroPlace shifts the image by its ID.
 */
using UnityEngine;
using net_pb;

public class RoleOtherHero : MonoBehaviour 
{
	public UILabel HeroName;
	public UILabel Level;
	public UILabel Exp;
	public UITexture photo;
	public UISlider ExpSlider;
	// Use this for initialization

    private void Awake()
    {
        GameObject commonTitle = (GameObject)(GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true));
        GameObject commonTitleObj = NGUITools.AddChild(this.gameObject, commonTitle);
        CommonUITitleSmall comTitle = commonTitleObj.GetComponent<CommonUITitleSmall>();
        comTitle.Init(ExlDataMgr.GetText(1712), 0);
	}

	// Update is called once per frame
	void Update () {
	
	}
	void Start()
	{
		DonotshowQuest ();
	}
	void Enable()
	{
			DonotshowQuest ();	
	}
	/// <summary>
	/// 英雄信息
	/// </summary>
	public void InitHero(S2CHeroInfo OHeroInfo)
	{
		//Name
		HeroName.text = OHeroInfo.name;
		//Level
		int heroLevel = OHeroInfo.level;
		Level.text = heroLevel.ToString();
		//经验要新计算
		long myExp = OHeroInfo.exp;
		// Experience is shown within the current level, using the hero table's thresholds for this
		// level and the next. With threshold 1000, next 2500 and exp 1600, it shows 600/1500 and
		// the slider sits at 0.4. A next threshold of 0 or less shows ==/== and a full slider.
		int level = ExlField_Hero.GetHeroReachExp(heroLevel);
		long PreExp = myExp - level;
        long nextLevelExp = ExlField_Hero.GetHeroReachExp(heroLevel + 1);
        if (nextLevelExp <= 0)
        {
            Exp.text = "==/==";
            ExpSlider.value = 1f;
        }
        else
        {
            long LevelUp = nextLevelExp - level;
            Exp.text = GameCoinUtil.ToQianFenHaoString(PreExp) + "/" + GameCoinUtil.ToQianFenHaoString(LevelUp);
            ExpSlider.value = 1f * PreExp / LevelUp;
        }
        InitHeroPhoto(OHeroInfo.avatar);
	}
	void InitHeroPhoto(string headicon)
	{
		// Every row whose HeadRes matches the avatar is applied, replacing the server name with
		// the table's name; null rows are skipped.
		for(int i = 0; i <= ExlDataMgr.HeroImage.GetRowCount(); i ++)
		{
			ExlRow row = ExlDataMgr.HeroImage.GetRowByIndex(i);
			if(row != null && row.GetRowField(ExlField_HeroImage.HeadRes).ToString() == headicon)
			{
				HeroName.text = row.GetRowField(ExlField_HeroImage.HeroName).ToString();
				string tel = "Textures/HeroImage/" + row.GetRowField(ExlField_HeroImage.BodyRes).ToString();
				photo.mainTexture = (Texture)Resources.Load(tel);
				photo.MakePixelPerfect ();
				int HeroId = (int)row.GetRowField(ExlField_HeroImage.HeroImageID);
				HeroPlace(HeroId);
			}
		}
	}
	void HeroPlace(int heroId)
	{
		// IDs 1 to 3 raise the image by 10, 20 or 30 units, and ID 3 also scales it to 0.9; other
		// IDs keep their position.
		switch(heroId)
		{
		case 1:
			photo.transform.localPosition = new Vector3(0,10,0);
			break;
		case 2:
			photo.transform.localPosition = new Vector3(0,20,0);
			break;
		case 3:
			photo.transform.localPosition = new Vector3(0,30,0);
			photo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			break;
		case 4:
			break;
		}
	}
	/// <summary>
	/// 是否显示任务List
	/// </summary>
	void DonotshowQuest()
	{
	}
}
