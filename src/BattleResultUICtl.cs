/*
 * Shows the end-of-battle result panel for the client's side, using Game.S2CFightResult. The
 * parameterless FightResult asks BattleSceneCtl which side the client is on and takes the defender
 * or attacker half of the result. It then reads honor, losses, experience and rewards and passes
 * them to the FightResult overload. That overload fills every label, sprite and reward item, then
 * activates the panel that Awake hid. After that, PlayAnimation or PlayTweenScale starts the
 * experience count-up that Update moves forward each frame. The button handlers leave through the
 * loading scene, either to the city or into another battle.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;
using Libs.LogicSystem.Util;
using Libs.LogicSystem.DataType;


/// <summary>
/// 代表图片与等级关联
/// </summary>
[Serializable]
public class LevelSprite
{
    /// <summary>
    /// Compared by exact string equality against the quality text read from the CV data table.
    /// </summary>
    public String SQuality; //战机品质
    public String SpriteName; // 图片名称
}

/// <summary>
/// 舰长生命值 和相对应的动画
/// </summary>
[Serializable]
public class PlayRoleLifeAnim
{
    /// <summary>
    /// Threshold that the life ratio is compared against; see SetAttackShipLifeAnim in BattleUICtl
    /// for how an entry is chosen.
    /// </summary>
    public float Life; // 生命值
    public UIAnimationCtrl AnimationCtrl; // 动画控制
}

/// <summary>
/// 舰长界面ui显示，主要取自S2CFightResult 中的数据
/// </summary>
public class BattleResultUICtl : MonoBehaviour {

    //胜利方
    public GameObject GOWin;
    //失败方
    public GameObject GOFail;
    //提升
    public UIButton UpButton;
    /// <summary>
    /// SetResult tints this widget with FailColor on a loss and sets it back to white on a win.
    /// </summary>
    public UIWidget FailWidget;
    public Color FailColor;

    // 战机头像
    public UITexture TextureShipIcon;
    // 战机级别
    public UILabel LabelShipLevel;
    // 战机品质
    public UISprite SpriteShipQuality;
    // 品质对应的图片
    public LevelSprite[] LevelSpritesName;
    // 战机经验
    public UILabel LabelShipAddExp;
    // 战机经验详情
    public UILabel LabelExpDetail;
    // 战机生命
    public UIProgressBar ProgressBarLife;
    // 战机损失
    public UILabel LabelShipLoss;
    // 战力
    public UILabel LabelShipPower;
    //荣耀
    public UILabel LabelShipHonor;
	//获取的资源
	public UILabel LabelGetEle;
	public UILabel LabelGetOil;
	public UILabel LabelGetUim;
	//获得道具
	public GameObject GetItemParent; // 奖励的道具列表

    /// <summary>
    /// TP1 and TP2 are played forward together by PlayTweenPosition when the panel fills from
    /// FightResult().
    /// </summary>
    public TweenPosition TP1;
    public TweenPosition TP2; 
    /// <summary>
    /// PlayTweenPosition hides TS1, and PlayTweenScale shows and plays it again only when the win
    /// group is active.
    /// </summary>
    public TweenScale TS1;
    public TweenScale TS2;

    /// <summary>
    /// 经验动画相关
    /// </summary>
    private float CurrentTime = 0;
    /// <summary>
    /// Set by PlayAnimation or PlayTweenScale and cleared by Update once the count reaches its end.
    /// CurrentTime is reset only in Awake, so once the count has finished, a later start shows the
    /// full value at once.
    /// </summary>
    private bool StartAddExp = false;
    //增加的经验数值
    private long AddExpNum;
    // 动画播放多久
    public float CountDown = 0;

    //道具列表
    private GameObject _ItemPrefab = null;
    /// <summary>
    /// Pool of spawned reward item views. Inactive entries are reused by SetItem before a new
    /// prefab instance is created.
    /// </summary>
    private List<ItemChestList> _ItemList = null;

    #region Awake, Update

    /// <summary>
    /// Single static reference. Whichever instance ran Awake last is the one Instance returns.
    /// </summary>
    private static BattleResultUICtl _intance;

    void Awake()
    {

        // The panel starts hidden and becomes visible only at the end of the FightResult overload.
        _intance = this;
        StartAddExp = false;
        CurrentTime = 0;

		gameObject.SetActive (false);
	}

	void Start () {
	}

	/// <summary>
	/// CurrentTime runs from 0 to 1 over CountDown seconds. For example, with CountDown 2 and
	/// AddExpNum 100, after one second CurrentTime is 0.5 and the label shows 50. When CountDown is
	/// 0, the first frame jumps straight to 1 and shows 100.
	/// </summary>
	void Update () {
        if (StartAddExp)
        {
            //数值增加，以该帧的间隔除以CountDown获得具体数字
            if (CurrentTime < 1 && CountDown != 0)
            {
                CurrentTime += RealTime.deltaTime / CountDown;
            }
            else
            {
                // Clamping here, one frame after the value reaches or passes 1, makes the last
                // text written exactly AddExpNum.
                CurrentTime = 1;
                StartAddExp = false;
            }
            LabelShipAddExp.text = ((long)(AddExpNum * CurrentTime)).ToString();
        }
	}

    #endregion

    #region 设置战机经验与损失相关信息
    /// <summary>
    /// 设置战斗胜利与失败的标志
    /// </summary>
    /// <param name="win">如果为true 表示为胜利</param>
    public void SetResult(bool win)
    {
        // On a win the Up button is hidden. On a loss it is shown, so the player can open the
        // PowerUp UI through OnclickUpButton.
        if (win)
        {
            GOWin.SetActive(true);
            GOFail.SetActive(false);
            UpButton.gameObject.SetActive(false);
            FailWidget.color = Color.white;
        }
        else
        {
            GOWin.SetActive(false);
            GOFail.SetActive(true);
            FailWidget.color = FailColor;
            UpButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置战机损失
    /// </summary>
    /// <param name="loss"></param>
    public void SetShipLoss(int loss)
    {
        // Unlike the power, honor and resource setters, a zero loss is still shown, in green. Only
        // negative values turn red, and GetShipMissing produces those whenever ships were lost.
        if (LabelShipLoss != null)
        {
            LabelShipLoss.gameObject.SetActive(true);
            LabelShipLoss.text = loss.ToString();
            if (loss >= 0)
            {
                LabelShipLoss.color = Color.green;
            }
            else
            {
                LabelShipLoss.color = Color.red;
            }
        }
    }

    /// <summary>
    /// 设置战力
    /// </summary>
    /// <param name="val"></param>
    public void SetShipPower(int val)
    {
        // Zero hides the label, a positive value shows it green, and a negative value shows it
        // red. The honor and the three resource setters below follow the same rule.
        if (val == 0)
        {
            if (LabelShipPower != null)
            {
                LabelShipPower.gameObject.SetActive(false);
            }
            return;
        }
        if (LabelShipPower != null)
        {
            LabelShipPower.gameObject.SetActive(true);
            LabelShipPower.text = val.ToString();
            if (val > 0)
            {
                LabelShipPower.color = Color.green;
            }
            else
            {
                LabelShipPower.color = Color.red;
            }
        }
    }

    /// <summary>
    /// 设置荣誉
    /// </summary>
    /// <param name="honor"></param>
    public void SetShipHonor(int honor)
    {
        if (honor == 0)
        {
            if (LabelShipHonor != null)
            {
                LabelShipHonor.gameObject.SetActive(false);
            }
            return;
        }
        if (LabelShipHonor != null)
        {
            LabelShipHonor.gameObject.SetActive(true);
            LabelShipHonor.text = honor.ToString();
            if (honor > 0)
            {
                LabelShipHonor.color = Color.green;
            }
            else
            {
                LabelShipHonor.color = Color.red;
            }
        }
    }

	/// <summary>
	/// Resource labels follow the same zero-hides rule. SetReward calls all three every time, so a
	/// resource missing from the reward list hides its label.
	/// </summary>
	public void SetGetEle(int val)
	{
		if (val == 0)
		{
			if (LabelGetEle != null)
			{
				LabelGetEle.gameObject.SetActive(false);
			}
			return;
		}
		if (LabelGetEle != null)
		{
			LabelGetEle.gameObject.SetActive(true);
			LabelGetEle.text = val.ToString();
			if (val > 0)
			{
				LabelGetEle.color = Color.green;
			}
			else
			{
				LabelGetEle.color = Color.red;
			}
		}
	}

	public void SetGetOil(int val)
	{
		if (val == 0)
		{
			if (LabelGetOil != null)
			{
				LabelGetOil.gameObject.SetActive(false);
			}
			return;
		}
		if (LabelGetOil != null)
		{
			LabelGetOil.gameObject.SetActive(true);
			LabelGetOil.text = val.ToString();
			if (val > 0)
			{
				LabelGetOil.color = Color.green;
			}
			else
			{
				LabelGetOil.color = Color.red;
			}
		}
	}

	public void SetGetUim(int val)
	{
		if (val == 0)
		{
			if (LabelGetUim != null)
			{
				LabelGetUim.gameObject.SetActive(false);
			}
			return;
		}
		if (LabelGetUim != null)
		{
			LabelGetUim.gameObject.SetActive(true);
			LabelGetUim.text = val.ToString();
			if (val > 0)
			{
				LabelGetUim.color = Color.green;
			}
			else
			{
				LabelGetUim.color = Color.red;
			}
		}
	}

    /// <summary>
    /// 设置战机的级别
    /// </summary>
    /// <param name="level"></param>
    public void SetShipLevel(int level)
    {
        if (LabelShipLevel != null)
        {
            // The prefix comes from text table entry 159, followed by the plain number.
            LabelShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }

    /// <summary>
    /// 根据不同的品质获得战机图标的资源名
    /// </summary>
    private string GetSpriteNameByQuality(String quality)
    {
        if (LevelSpritesName == null)
        {
            return null;
        }
        // Returns the first entry whose quality matches. It returns null when the array is missing
        // or nothing matches, which leaves the sprite with a null name.
        foreach (LevelSprite spLevel in LevelSpritesName)
        {
            if (spLevel.SQuality == quality)
            {
                return spLevel.SpriteName;
            }
        }
        return null;
    }

    /// <summary>
    /// 设置战机经验
    /// </summary>
    /// <param name="totalExp">战机等级对应的总经验</param>
    /// <param name="currExp">战机当前经验</param>
    /// <param name="addExp">增加的经验</param>
    private void SetShipExp(string totalExp, string currExp, string addExp)
    {
        if (LabelExpDetail != null)
        {
            // Shown as "current/total". The add-experience label is reset to "0" so that the
            // count-up in Update starts from zero.
            LabelExpDetail.text = currExp + "/" + totalExp;
        }
        if (LabelShipAddExp != null)
        {
            LabelShipAddExp.text = "0";
        }
    }

    /// <summary>
    /// 设置战机图标相对应的品质
    /// </summary>
    /// <param name="quality"></param>
    public void SetShipQuality(String quality)
    {
        if (SpriteShipQuality != null)
        {
            SpriteShipQuality.spriteName = GetSpriteNameByQuality(quality);
        }
    }

    /// <summary>
    /// 设置战机图标
    /// </summary>
    public void SetShipIcon(String iconPath)
    {
        if (TextureShipIcon != null)
        {
            TextureShipIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
        }
    }

    /// <summary>
    /// 设置战机生命
    /// </summary>
    /// <param name="totalLife"></param>
    /// <param name="life"></param>
    public void SetShipLife(float totalLife, float life)
    {
        // A zero total would divide by zero, so the bar is left unchanged in that case.
        if (ProgressBarLife == null || totalLife == 0)
        {
            return;
        }
        ProgressBarLife.value = life / totalLife;
    }

    /// <summary>
    /// 设置战机生命，带动画
    /// </summary>
    /// <param name="HpSilderValue">生命百分比</param>
    public void SetShipLifeOverLoad(float HpSilderValue)
    {
        // Receives a ratio that is already computed; FightResult() passes the last left-top value
        // stored by BattleUICtl.
        ProgressBarLife.value = HpSilderValue;
    }
    #endregion

    #region 根据S2CFightResult的值设置血，攻击，战机级别
    /// <summary>
    /// 战斗UI中的战斗界面，现在设置左上角和右上角角色的信息
    /// </summary>
    public void FightResult()
    {
        // Nothing is shown when there is no fight result, and the panel stays hidden.
        if (Game.S2CFightResult == null)
        {
            return;
        }
        // 注意，此时的attack corver属性值是这场战斗，此时的attack属性值也是这场战斗的，不同于battleuictl
        int CoverColor = BattleSceneCtl.Instance.JudgeMyselfIsType();
        //如果是结盟，0是输，1赢
        bool win = Game.S2CFightResult.result.result;
        PBRewardList PBReward = null;
        //是否是结盟
        bool isRally = (CoverColor == 3) ? true : false;
        long cardId;
        int shipLevel = 0;
        float shipHp = 0;
        float curHp = 0;
        //战机经验相关
        string totalExp = string.Empty;
        string currExp = string.Empty;
        string addExp = string.Empty;
        int shipMissing = 0;
        // kill is never changed here, so the power value passed on is 0 and SetShipPower hides its
        // label.
        int kill = 0;
        // Honor is looked up for the client's own role id.
        int honor = GetHonor(Singleton<Game>.Instance.ClientRoleInfo.role_id);

        //战斗UI中：1 左上角vs右下角，2，左下角vs右上角。
        if (CoverColor == 2)
        {
            win = !win;
            PBReward = Game.S2CFightResult.result.defender.rewards;
            // The first member's troop id is used as the ship card id for icon, quality and
            // maximum-experience lookups.
            cardId = Game.S2CFightResult.defender.member[0].troopId;
            shipLevel = Game.S2CFightResult.defender.level;
            shipHp = Game.S2CFightResult.defender.hp;
            curHp = Game.S2CFightResult.defender.currentHp;
            AddExpNum = Game.S2CFightResult.defender.addExp;
            long exp = Game.S2CFightResult.defender.exp;//战斗结束时候的显示经验exp
            currExp = exp.ToString();
            int addExpP = Game.S2CFightResult.result.defender.exp;//战斗增加的经验exp
            addExp = addExpP.ToString();
            shipMissing = GetShipMissing(!(CoverColor == 2),
                Game.S2CFightResult.defender.member);
        }
        else
        {
            PBReward = Game.S2CFightResult.result.attacker.rewards;
            cardId = Game.S2CFightResult.attaker.member[0].troopId;
            shipLevel = Game.S2CFightResult.attaker.level;
            shipHp = Game.S2CFightResult.attaker.hp;
            curHp = Game.S2CFightResult.attaker.currentHp;
            AddExpNum = Game.S2CFightResult.attaker.addExp;
            currExp = Game.S2CFightResult.attaker.exp.ToString();
            addExp = Game.S2CFightResult.result.attacker.exp.ToString();
            shipMissing = GetShipMissing(!(CoverColor == 2),
                Game.S2CFightResult.attaker.member);
        }
        // Must be read before the overload runs, because BattleUICtl.AttackSilder holds the last
        // ratio written by SetAttackShipLife during the battle.
        SetShipLifeOverLoad(BattleUICtl.AttackSilder);
        // 战机等级对应的总经验
        totalExp = ExlField_CVLevel.GetMaxExpToStringByLv(ExlField_CVData.GetQuality((int)cardId), shipLevel);
        FightResult(win, isRally, cardId, shipLevel, totalExp, currExp, addExp, shipHp, curHp, shipMissing, kill, honor, PBReward);
        PlayTweenPosition();
        if (Game.AndroidBackBtnMgr != null)
        {
            // Registers the panel on the back-button stack so that the hardware back key runs
            // OnClickButtonReturn. The return and replay handlers pop it again.
            Game.AndroidBackBtnMgr.PushUI(this.gameObject, OnClickButtonReturn);
        }
    }

    /// <summary>
    /// 播放TweenPosition动画
    /// </summary>
    private void PlayTweenPosition()
    {
        // TS1 is hidden before the slide-in, so the scale effect appears only if PlayTweenScale
        // shows it later.
        TS1.gameObject.SetActive(false);
        TP1.PlayForward();
        TP2.PlayForward();
    }
    /// <summary>
    /// 新手阶段舰长界面播放TweenScale动画
    /// </summary>
    public void PlayTweenScale()
    {
        // On a win the scale tween plays. On a loss the experience count-up starts instead.
        if (GOWin.activeSelf)
        {
            TS1.gameObject.SetActive(true);
            TS1.PlayForward();
        }
        else
        {
            StartAddExp = true;
        }
    }
    /// <summary>
    /// 播放舰长增加经验动画
    /// </summary>
    public void PlayAnimation()
    {
        StartAddExp = true;
    }


    /// <summary>
    /// 获得荣誉
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    private int GetHonor(long roleId)
    {
        // Returns 0 when the role id is not positive, when there is no honor list, or when no
        // entry has this key. Otherwise it returns the value of the first matching key.
        if (roleId <= 0 || Game.S2CFightResult.roleLoy == null)
        {
            return 0;
        }

        for (int i = 0; i < Game.S2CFightResult.roleLoy.Count; i++)
        {
            if (Game.S2CFightResult.roleLoy[i].key == roleId)
            {
                return Game.S2CFightResult.roleLoy[i].value;
            }
        }

        return 0;
    }

    /// <summary>
    /// 设置损失,根据攻击方来决定是攻击就是我方飞机损失，
    /// 还是防御是我方飞机的损失
    /// </summary>
    /// <param name="isAttack"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public int GetShipMissing(bool isAttack, List<S2CFightMember> list)
    {
        // 如果列表为空，返回0
        if (list == null)
        {
            return 0;
        }
        // The total only goes down. Each member whose pos is not 0 subtracts its starting count
        // minus the current count of the _LeftBottomPlayer entry at that same index. For example,
        // num 10 and CurrNum 6 give -4.
        int shipMissing = 0;
        PlayerCtl[] arr = BattleSceneCtl.Instance._LeftBottomPlayer;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pos == 0)
            {
                continue;
            }
            shipMissing -= (list[i].num - arr[list[i].pos].CurrNum);
        }
        return shipMissing;
    }
    #endregion

    #region 设置FightResult中字段的值
    /// <summary>
    /// 战机的描述
    /// </summary>
    /// <param name="win">胜负</param>
    /// <param name="cvId">战机ID</param>
    /// <param name="cvLevel">战机等级</param>
    /// <param name="totalExp">战机等级对应的总经验</param>
    /// <param name="exp">战机当前经验</param>
    /// <param name="addExp">增加的经验</param>
    /// <param name="shipMissing">损失</param>
    /// <param name="power">能量力量</param>
    /// <param name="honor">荣誉</param>
    public void FightResult(bool win, bool isRally, long cvId, int cvLevel, String totalExp, String exp, string addExp, float totalLife, float life, int shipMissing, int power, int honor, PBRewardList rewardList)
    {

        // Runs the setters in order and activates the panel last. With no CV row for the id, the
        // icon and quality keep whatever they showed before.
        SetResult(win);

        ExlRow row = ExlDataMgr.CVData.GetRowById((int)cvId);
        if (row != null)
        {
            SetShipIcon(row.GetRowField(ExlField_CVData.HeadRes).ToString());
            SetShipQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
        }
        SetShipLevel(cvLevel);
        SetShipExp(totalExp, exp, addExp);

        SetShipLoss(shipMissing);
        SetShipPower(power);
        SetShipHonor(honor);
        if (rewardList != null)
        {
            SetReward(rewardList.reward);
        }
        else
        {
            // Still called with null, so previously shown items and resource labels are hidden.
            SetReward(null);
        }
        // 激活界面
        this.gameObject.SetActive(true);
        
    }

    public void SetReward(List<PBReward> rewardList)
    {
        int eleRes = 0;
        int oilRes = 0;
        int uimRes = 0;

        // Hides reward items left from an earlier result, so that SetItem can reuse them.
        SetItemListActive(false);

        if (rewardList != null)
        {
            int j = 0;
            // Reward type 2 sets the Uim amount, 3 the Ele amount and 4 the Oil amount. A later
            // entry of the same type replaces the earlier one rather than adding to it. Type 7
            // adds an item, and j counts the items to give each one its display order.
            for (int i=0; i < rewardList.Count;++i)
            {
                if (rewardList[i] == null)
                {
                    continue;
                }
                if (rewardList[i].type == 2)
                {
                    uimRes = (int)rewardList[i].arg1;
                }
                else if (rewardList[i].type == 3)
                {
                    eleRes = (int)rewardList[i].arg1;
                }
                else if (rewardList[i].type == 4)
                {
                    oilRes = (int)rewardList[i].arg1;
                }
                else if (rewardList[i].type == 7)
                {
                    SetItem((int)rewardList[i].arg1, rewardList[i].arg2, j);
                    ++j;
                }
            }

            // When no item was shown, or the honor label is hidden, the honor label is moved to y
            // = -146, keeping its x and z.
            if (j <= 0 || !LabelShipHonor.gameObject.activeSelf)
            {
                if (LabelShipHonor != null)
                {
                    LabelShipHonor.transform.localPosition = new Vector3(LabelShipHonor.transform.localPosition.x, -146, LabelShipHonor.transform.localPosition.z);
                }
            }
        }
        SetGetEle(eleRes);
        SetGetOil(oilRes);
        SetGetUim(uimRes);
    }

    /// <summary>
    /// itemId values of zero or below are ignored. The count argument is handed to PlayTween as the
    /// item's order in the list.
    /// </summary>
    public void SetItem(int itemId, int num, int count)
    {
        if (itemId <= 0)
        {
            return;
        }
        if (_ItemList != null)
        {
            // Reuses the first inactive pooled item. A reused item gets an empty suffix, while a
            // newly created one gets "x".
            for (int i = 0; i < _ItemList.Count; i++)
            {
                if (_ItemList[i].gameObject.activeSelf)
                {
                    continue;
                }
                _ItemList[i].InitLevelUpRewardUIList(itemId, num, string.Empty);
                _ItemList[i].PlayTween(count);
                return;
            }
        }

        if (_ItemPrefab == null) // 道具预置prefab
        {
            // The prefab is loaded once and cached. If it cannot be loaded, the item is skipped.
            _ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/ItemPrefab") as GameObject;
        }
        if (_ItemPrefab == null)
        {
            return;
        }
        // The new item becomes a child of GetItemParent and is added to the pool so later results
        // can reuse it.
        GameObject b = NGUITools.AddChild(GetItemParent, _ItemPrefab); // 添加一个道具
        ItemChestList ilist = b.GetComponent<ItemChestList>(); // 获取道具的列表组件
        ilist.InitLevelUpRewardUIList(itemId, num, "x");
        ilist.PlayTween(count);

        if (_ItemList == null)
        {
            _ItemList = new List<ItemChestList>();
        }
        _ItemList.Add(ilist);
    }

    private void SetItemListActive(bool active)
    {
        if (_ItemList == null)
        {
            return;
        }
        for (int i = 0; i < _ItemList.Count; i++)
        {
            // Only items whose state differs are toggled.
            if (_ItemList[i].gameObject.activeSelf == active)
            {
                continue;
            }
            _ItemList[i].gameObject.SetActive(active);
        }
    }
    #endregion

    public static BattleResultUICtl Instance
    {
        get { return _intance; }
    }

    /// <summary>
    /// 点击返回按钮，返回大城市界面
    /// </summary>
    private void OnClickButtonReturn()
    {
        // Clicks are ignored while SocketState is 4.
        if (Singleton<Game>.Instance.SocketState == 4)
        {
            return;
        }
        // The target scene is stored on LoadingMgr before the Loading scene is opened, and
        // IsCityScene is set right after.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    /// <summary>
    /// 点击提升按钮，预加载提升界面
    /// </summary>
    public void OnclickUpButton()
    {
        // Each click adds another PowerUp UI instance as a child of this panel.
        GameObject goAttachPowerUp = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI",false,true,true) as GameObject;
        GameObject goPowerUp = NGUITools.AddChild(this.gameObject, goAttachPowerUp);
    }
    /// <summary>
    /// 点击重打按钮，重新进入战斗
    /// </summary>
    public void OnclickRePlay()
    {

        // Uses the same SocketState guard as the return button, but sends the loading scene to
        // "BattleScene" and leaves IsCityScene unchanged.
        if (Singleton<Game>.Instance.SocketState == 4)
        {
            return;
        }
        Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
        Application.LoadLevel("Loading");

        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
}
