/*
 * Drives the world-map top bar: head image, hero level, VIP badge, total power and three resource
 * counters. OnEnable subscribes handlers to events on the Game singleton and draws the bar once,
 * and OnDisable removes the same handlers. Each handler takes the difference between a current
 * value and an "Old" value kept by Game or LocalResMgr, then shows a gain animation or passes the
 * difference to GetResourceNumEffect. Update rewrites the resource text once per second and, after
 * a power change, counts the power label up every 0.1 s toward the new total.
 */
using UnityEngine;
using net_pb;

public class WorldTopCity : MonoBehaviour {
	public UITexture MyHeadImg;
	public GameObject OilObj;
	public UILabel MyOil;
	public UILabel OilUpdateLab;
	public UISprite OilUpdateStateSpr;

	public GameObject ElectricObj;
	public UILabel MyElectric;
	public UILabel ElectricUpdateLab;
	public UISprite ElectricUpdateStateSpr;

	public GameObject UraniumObj;
	public UILabel MyUranium;
	public UILabel UraniumUpdateLab;
	public UISprite UraniumUpdateStateSpr;

	public UILabel PowerUpdateLab;
	public UISprite PowerUpdateStateSpr;

	public UILabel HeroLevel;
	public UISprite VipLevel;
	public UISprite VipTitle;
	public UISprite VipBg1;
	public UISprite VipBg2;
	public UILabel PowerLab;
	
	public GameObject AnchorCenterCity;

	public GameObject VIPEffect;
	public GameObject HeroSkillEffect;
	
	/// <summary>
	/// Set by PowerUpdate and cleared by Update once oldPowerNum reaches nowPowerNum; while it is
	/// set, the once-per-second refresh leaves PowerLab alone so the count-up is not overwritten.
	/// </summary>
	private bool powerInChange = false;
	private long oldPowerNum;
	private long nowPowerNum;
	private GameObject ElectricityEffect;
	private UIAnimationCtrl ElectricityEffectCtrl;
	private GameObject OilEffect;
	private UIAnimationCtrl OilEffectCtrl;
	private GameObject UraniumEffect;
	private UIAnimationCtrl UraniumEffectCtrl;
	
	/// <summary>
	/// Counts down in real seconds and resets to 1 after each refresh; starting at 0 makes the
	/// first frame refresh at once.
	/// </summary>
	float currTime = 0;
	/// <summary>
	/// Realtime stamp of the next count-up step, spaced by delayPowerUpTime.
	/// </summary>
	float nextPowerUpTime = 0;
	float delayPowerUpTime = 0.1f;

	/// <summary>
	/// Every += here has a matching -= in OnDisable, so re-enabling does not register a handler
	/// twice. Both hero level and exp changes redraw the whole bar, and the two calls at the end
	/// draw the current state without waiting for an event.
	/// </summary>
	void OnEnable(){
		Singleton<Game>.Instance.HeroLevelUpdate += InitTopCity;
		Singleton<Game>.Instance.HeroExpUpdate += InitTopCity;
		Singleton<Game>.Instance.VIPLevel += VipLevelUpdate;
		Singleton<Game>.Instance.VIPTime += PlayVIPEffect;
		Singleton<Game>.Instance.PowerUpdateEvent += PowerUpdate;
		Singleton<Game>.Instance.OnResourceUpdate += ResUpdate;
		Singleton<Game>.Instance.GoldUpdate += RefreshGold;
		Singleton<Game>.Instance.ChipUpdate += ChipUpdate;
		//为了解决头像更新问题所添加
		Singleton<Game>.Instance.HeadChange += HeadIconInit;
		PlayVIPEffect();
		InitTopCity();
	}

	void OnDisable(){
		Singleton<Game>.Instance.HeroLevelUpdate -= InitTopCity;
		Singleton<Game>.Instance.HeroExpUpdate -= InitTopCity;
		Singleton<Game>.Instance.VIPLevel -= VipLevelUpdate;
		Singleton<Game>.Instance.VIPTime -= PlayVIPEffect;
		Singleton<Game>.Instance.PowerUpdateEvent -= PowerUpdate;
		Singleton<Game>.Instance.OnResourceUpdate -= ResUpdate;
		Singleton<Game>.Instance.GoldUpdate -= RefreshGold;
		Singleton<Game>.Instance.ChipUpdate -= ChipUpdate;
		//为了解决头像更新问题所添加
		Singleton<Game>.Instance.HeadChange -= HeadIconInit;
	}
	public void ClickVIPBtn(){
		GameObject obj = WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/VIP/VIPUI", 0);
		// If the panel could not be opened, InitVIP and the click sound are both skipped.
		if(obj == null)
			return;
		VIPUI VipUIC = obj.GetComponent<VIPUI>();
		VipUIC.InitVIP();
		AudioClip clip = (AudioClip)(GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true));
		BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
	}

	void ClickPowerBtn(){
		WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/PowerUp/PowerUI", 0);
	}

	//资源显示更新
	void ResUpdate(int type){
		// A type of 0 skips everything, including the delta numbers.
		if(type == 0)
			return;

		// Electricity is read from GetLocalWood, oil from GetLocalStone and uranium from
		// GetLocalSilver, each minus its Old value; for example 1500 now and 1200 old gives 300
		// and starts the effect.
		long electricity = 0;
		electricity = Game.LocalResMgr.GetLocalWood() - Game.LocalResMgr.OldElectricNum;
		long oil = 0;
		oil = Game.LocalResMgr.GetLocalStone() - Game.LocalResMgr.OldOilNum;
		long uranium = 0;
		uranium = Game.LocalResMgr.GetLocalSilver() - Game.LocalResMgr.OldUraniumNum;
		if(electricity > 0){
			// The effect is created once under ElectricObj and reused. On the first pass its
			// controller is only fetched, and later passes call Play only when it is not already
			// playing.
			if(ElectricityEffect == null){
				GameObject objprefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_01", false, true, true);
				ElectricityEffect = NGUITools.AddChild(ElectricObj, objprefab);
			}
			if(ElectricityEffect != null){
				ElectricityEffect.SetActive(true);
				if(ElectricityEffectCtrl == null){
					ElectricityEffectCtrl = ElectricityEffect.GetComponent<UIAnimationCtrl>();
				}else if(!ElectricityEffectCtrl.isPlaying){
					ElectricityEffectCtrl.Play();
				}
			}
		}
		// Same lazy create-and-replay pattern as electricity, under OilObj.
		if(oil > 0){
			if(OilEffect == null){
				GameObject objprefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_01", false, true, true);
				OilEffect = NGUITools.AddChild(OilObj, objprefab);
			}
			if(OilEffect != null){
				OilEffect.SetActive(true);
				if(OilEffectCtrl == null){
					OilEffectCtrl = OilEffect.GetComponent<UIAnimationCtrl>();
				}else if(!OilEffectCtrl.isPlaying){
					OilEffectCtrl.Play();
				}
			}
		}
		// Same pattern again, under UraniumObj.
		if(uranium > 0){
			if(UraniumEffect == null){
				GameObject objprefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_01", false, true, true);
				UraniumEffect = NGUITools.AddChild(UraniumObj, objprefab);
			}
			if(UraniumEffect != null){
				UraniumEffect.SetActive(true);
				if(UraniumEffectCtrl == null){
					UraniumEffectCtrl = UraniumEffect.GetComponent<UIAnimationCtrl>();
				}else if(!UraniumEffectCtrl.isPlaying){
					UraniumEffectCtrl.Play();
				}
			}
		}

		// Only a positive delta plays an animation, but all three deltas are passed here, zero or
		// negative included; gold and chip take the fifth and sixth slots.
		GetResourceNumEffect.Instance.InitRes(0, electricity, oil, uranium, 0, 0);
	}
	//金钱显示更新
	void RefreshGold(){
		// Gold change since LocalResMgr.OldGoldNum, sent in the gold slot only.
		long num = Singleton<Game>.Instance.ClientRoleInfo.gold - Game.LocalResMgr.OldGoldNum;
		GetResourceNumEffect.Instance.InitRes(0, 0, 0, 0, num, 0);
	}
	
	void ChipUpdate(){
		long num = Singleton<Game>.Instance.ClientRoleInfo.chip - Game.LocalResMgr.OldChipNum;
		GetResourceNumEffect.Instance.InitRes(0, 0, 0, 0, 0, num);
	}
	
	void PowerUpdate(){
		// A zero change hides the label. A gain shows green with the up-arrow sprite and floats
		// from y -4 to 30, and a loss shows red and drifts to -25. Both fade over 1.5 s while
		// moving over 2 s.
		long num = Singleton<Game>.Instance.GetTotalPower() - Singleton<Game>.Instance.OldTotaPower;
		if(num == 0){
			PowerUpdateLab.gameObject.SetActive(false);
		}else if(num > 0){
			PowerUpdateLab.gameObject.SetActive(true);
			PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(num);
			PowerUpdateLab.color = new Color(61/255f, 219/255f, 41/255f);
			PowerUpdateStateSpr.spriteName = "TY-xiaolvjiantou";
			TweenPosition tp = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, new Vector3(0, 0, 0));
			tp.from = new Vector3(43, -4, 0);
			tp.to = new Vector3(43, 30, 0);
			tp.style = UITweener.Style.Once;
			// Restarting from the from position lets each new event replay the float.
			tp.ResetToBeginning();
			
			TweenAlpha ta = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0);
			ta.from = 1;
			ta.to = 0;
			ta.style = UITweener.Style.Once;
		}else{
			PowerUpdateLab.gameObject.SetActive(true);
			PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(num);
			PowerUpdateLab.color = new Color(194/255f, 14/255f, 16/255f);
			PowerUpdateStateSpr.spriteName = "TY-xiaohongjiantou";
			TweenPosition tp = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, new Vector3(0, 0, 0));
			tp.from = new Vector3(43, -4, 0);
			tp.to = new Vector3(43, -25, 0);
			tp.style = UITweener.Style.Once;
			tp.ResetToBeginning();
			
			TweenAlpha ta = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0);
			ta.from = 1;
			ta.to = 0;
			ta.style = UITweener.Style.Once;
		}
		// Update then counts PowerLab up from OldTotaPower to the current total.
		powerInChange = true;
		oldPowerNum = Singleton<Game>.Instance.OldTotaPower;
		nowPowerNum = Singleton<Game>.Instance.GetTotalPower();
	}

	/// <summary>
	/// Badge parts turn white when VIP is active and black otherwise; level 3 gives sprite "VIP-3",
	/// and MakePixelPerfect resizes to that sprite. Unlike PlayVIPEffect, VIPEffect itself is not
	/// toggled.
	/// </summary>
	void VipLevelUpdate(){
		bool ifActive = Game.VIPMgr.GetifActive();
		if(ifActive){
			VipBg1.color = Color.white;
			VipBg2.color = Color.white;
			VipLevel.color = Color.white;
			VipTitle.color = Color.white;
		}else{
			VipBg1.color = Color.black;
			VipBg2.color = Color.black;
			VipLevel.color = Color.black;
			VipTitle.color = Color.black;
		}
		VipLevel.spriteName = "VIP-" + Singleton<Game>.Instance.ClientRoleInfo.vip_level;
		VipLevel.MakePixelPerfect();
	}
	//技能是否能升级
	void InitHeroSkillEffect(){
		// HeroSkillEffect is null-checked, so the bar works without it assigned.
		if(Singleton<Game>.Instance.ClientRoleInfo.skill_point > 0){
			if(HeroSkillEffect != null){
				HeroSkillEffect.SetActive(true);
			}
		}else{
			if(HeroSkillEffect != null){
				HeroSkillEffect.SetActive(false);
			}
		}
	}

	void InitTopCity(){
		InitHeroSkillEffect();
		HeadIconInit(Singleton<Game>.Instance.ClientRoleInfo.avatar);
		VipLevelUpdate();
		// Writes the total directly, even during a count-up; powerInChange is not cleared here.
		PowerLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());

		int heroLevel = Singleton<Game>.Instance.ClientRoleInfo.level;
		HeroLevel.text = heroLevel.ToString();
	}
	void HeadIconInit(string avatar){
		// The avatar string is appended unchanged to the texture path.
		string Path = "Textures/HeadIcons/" + avatar;
		MyHeadImg.mainTexture = GameAssetCache.LoadTexture(Path, false, true, true);
	}

	void Update(){
		// RealTime.deltaTime is used so the countdown keeps running whatever Time.timeScale is.
		currTime -= RealTime.deltaTime;
		if(currTime <= 0){
			MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
			MyElectric.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
			MyUranium.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
			if(!powerInChange){
				PowerLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());
			}
			currTime = 1;
		}
		if(Time.realtimeSinceStartup > nextPowerUpTime){
			nextPowerUpTime = Time.realtimeSinceStartup + delayPowerUpTime;
			if(powerInChange){
				if(oldPowerNum < nowPowerNum){
					// Each step adds one fiftieth of the new total. From 10,000 to 12,000 the step
					// is 240, so nine steps reach 12,160; the next tick clears the flag and the
					// once-per-second refresh writes the true total.
					oldPowerNum += nowPowerNum/50;
					PowerLab.text = GameCoinUtil.ToQianFenHaoString(oldPowerNum);
				}else{
					powerInChange = false;
				}
			}
		}
	}
	//显示VIP等级效果
	void PlayVIPEffect(){
		// Same colouring and sprite as VipLevelUpdate, plus showing or hiding VIPEffect.
		if(Game.VIPMgr.GetifActive()){
			VIPEffect.SetActive(true);
			VipBg1.color = Color.white;
			VipBg2.color = Color.white;
			VipLevel.color = Color.white;
			VipTitle.color = Color.white;
		}else{
			VIPEffect.SetActive(false);
			VipBg1.color = Color.black;
			VipBg2.color = Color.black;
			VipLevel.color = Color.black;
			VipTitle.color = Color.black;
		}
		VipLevel.spriteName = "VIP-" + Singleton<Game>.Instance.ClientRoleInfo.vip_level;
		VipLevel.MakePixelPerfect();
	}
	
	void ClickHeroObj(){
		// All panels are closed and IsAllianceToAttr is cleared before the attribute panel opens.
		WorldUIMain.Instance.CloseAllUIPanel();
		Singleton<Game>.Instance.IsAllianceToAttr = false;
		WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0);
		AudioClip clip = (AudioClip)(GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true));
		BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(clip);
	}


	S2CBuildingInfo HasBuildInfo(BuildingType type){
		// Linear scan comparing the enum's int value with each entry's type; returns the first
		// match, or null when none matches.
		foreach (S2CBuildingInfo binfo in Game.CityMgr.MainCityInfo.building_info) {
			if((int)(type) == binfo.type){
				return binfo;
			}
		}
		return null;
	}
}
