/*
 * Drives the in-battle HUD. The top-left and bottom-right corners each show a ship portrait, a
 * level, a quality sprite and a life bar, filled from the CV or pirate data tables. The life
 * setters also store their latest ratio in static fields, which the result panel reads after the
 * battle, and they play a threshold animation. The round counter reveals the skip button from
 * round two on. The speed button switches BattleSceneCtl's play speed between 1 and 2. Name
 * banners are handed to UITweenPosLabel, and the skip handler leaves for the city through the
 * loading scene.
 */
using System;
using net_pb;
using UnityEngine;



/// <summary>
/// 战斗界面UI控制类 ,现在设置cv的小头像，等级，品级，血量，左上角右下角交战名称以及两个小图标。
/// </summary>
public class BattleUICtl : MonoBehaviour {

    // 左上角战机图标
    public UITexture TexAttackRoleIcon;
    // 右下角战机图标
    public UITexture TexDefenseRoleIcon;
    // 左上角战机级别
    public UILabel LabelAttackShipLevel;
    // 右下角战机级别
    public UILabel LabelDefenseShipLevel;
    // 交战回合数
    public UILabel LabelFightNum;
    // 左上角战机血量
    public UIProgressBar BarAttackRoleLife;
    // 右下角战机血量
    public UIProgressBar BarDefenseRoleLife;
    // 左上角战机品级
    public UISprite SpriteAttackRoleLevel;
    // 右下角战机品级
    public UISprite SpriteDefenseRoleLevel;
    // 品级对应的图片
    public LevelSprite[] LevelSpritesName;

    public GameObject GoButtonSkip;
    public GameObject PlaySpeed1Spite;
    public GameObject PlaySpeed2Spite;

    // 左上角交战名称
    public UITweenPosLabel LabelTopPlaneName;
    // 右下角交战名称
    public UITweenPosLabel LabelBottomPlaneName;

    /// <summary>
    /// Entries are checked in array order, and the first whose Life is above the current ratio
    /// plays, so their order in the inspector decides which animation runs.
    /// </summary>
    public PlayRoleLifeAnim[] AttackRoleAnimCtrlList;
    public PlayRoleLifeAnim[] DefenseRoleAnimCtrlList;

    private static BattleUICtl _Instance;

    public static BattleUICtl Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// 这两个变量的值赋值于playerctl中
    /// </summary>
    public static float AttackSilder;
    /// <summary>
    /// Also written by SetAttackShipLife and SetDefenseShipLife. Start resets both to 0.
    /// </summary>
    public static float DefenseSilder;

    // 攻击图标动画
    private TweenPosition _TweenAttackMark;
    private float TweenAttackMarkDuration = -10;

    // 交战名称QuickLabel动画
    private TweenPosition _TweenPlaneName;
    private float TweenPlaneNameDuration = -10;
    // 名称一个字一个字的出现的时间
    public float PlaneNameDisTime = 0.02f;
    private int _PlaneNameIndex = -1;
    private bool _PlaneNameDisBegin = false;
    private string _BottomPlaneName;

    void Awake()
    {
        _Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The saved speed is mapped and then toggled once. A saved 2 maps to 1, which the toggle
        // turns back into 2. A missing or 0 value maps to 2, which the toggle turns into 1. So
        // only a saved value above 1 restores double speed.
        BattleSceneCtl.Instance.PlaySpeed = PlayerPrefs.GetFloat(BattleSceneCtl.PlaySpeedName);
        BattleSceneCtl.Instance.PlaySpeed = ((BattleSceneCtl.Instance.PlaySpeed > 1) ? 1f : 2f);
        OnClickSpeed2Time();
        DefenseSilder = 0;
        AttackSilder = 0;
    }

    void Update()
    {
    }
    #region Seter


    /// <summary>
    /// 设置左上角战机图标
    /// </summary>
    /// <param name="iconPath">左上角战机图标的路径</param>
    public void SetAttackRoleIcon(String iconPath)
    {
        if (TexAttackRoleIcon != null)
        {
            TexAttackRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
        }
    }
    /// <summary>
    /// 设置右下角战机图标
    /// </summary>
    /// <param name="iconPath"></param>
    public void SetDefenseRoleIcon(String iconPath)
    {
        if (TexDefenseRoleIcon != null)
        {
            TexDefenseRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
        }
    }

    /// <summary>
    /// 设置左上角战机等级
    /// </summary>
    /// <param name="level"></param>
    public void SetAttackShipLevel(int level)
    {
        if (LabelAttackShipLevel != null)
        {
            LabelAttackShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }

    /// <summary>
    /// 设置右下角战机等级
    /// </summary>
    /// <param name="level"></param>
    public void SetDefenseShipLevel(int level)
    {
        if (LabelDefenseShipLevel != null)
        {
            LabelDefenseShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }

    /// <summary>
    /// 设置交战轮数，并且限制跳过按钮出现的轮数
    /// </summary>
    /// <param name="num"></param>
    public void SetFightAttackNum(int num)
    {
        if (LabelFightNum != null)
        {
            // Text entry 2000001 is used as a format string, given the current round and the total
            // number of script entries.
            LabelFightNum.text = string.Format(ExlDataMgr.GetText(2000001),num.ToString(),Game.S2CFightResult.script.Count.ToString());
        }
        // The skip button appears from round two on and is never hidden here.
        if (num > 1 && !ButtonSkipActive)
        {
            ButtonSkipActive = true;
        }
    }
    /// <summary>
    /// 根据品级设置图片资源路径
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private String GetSpriteNameByQuality(String quality)
    {
        if (LevelSpritesName == null)
        {
            return null;
        }
        // Returns the first entry with a matching quality string, or null when the array is
        // missing or nothing matches.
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
    /// 设置左上角战机品质
    /// </summary>
    /// <param name="quality">质量</param>
    public void SetAttackRoleQuality(String quality)
    {
        if (SpriteAttackRoleLevel != null)
        {
            SpriteAttackRoleLevel.spriteName = GetSpriteNameByQuality(quality);
        }
    }
    /// <summary>
    /// 设置右下角战机品质
    /// </summary>
    /// <param name="quality"></param>
    public void SetDefenseRoleQuality(String quality)
    {
        if (SpriteDefenseRoleLevel != null)
        {
            SpriteDefenseRoleLevel.spriteName = GetSpriteNameByQuality(quality);
        }
    }

    /// <summary>
    /// 设置左上角血
    /// </summary>
    /// <param name="lifeRatio"> 生命百分比</param>
    public void SetAttackShipLife(float lifeRatio)
    {
        if (BarAttackRoleLife != null)
        {
            BarAttackRoleLife.value = lifeRatio;
        }
        // The ratio is stored even when no bar is assigned, so the result panel can still read it.
        AttackSilder = lifeRatio;
        SetAttackShipLifeAnim(lifeRatio);
    }
    /// <summary>
    /// 设置左上角血 动画
    /// </summary>
    /// <param name="life"></param>
    public void SetAttackShipLifeAnim(float life)
    {
        if (AttackRoleAnimCtrlList == null)
        {
            return;
        }
        // Plays only the first entry whose Life exceeds the ratio. For example, with entries [0.3,
        // 0.6] and a life of 0.5, the check 0.3 > 0.5 fails and 0.6 > 0.5 plays the second entry.
        // A ratio at or above every threshold plays nothing.
        for (int i = 0; i < AttackRoleAnimCtrlList.Length; i++)
        {
            if (AttackRoleAnimCtrlList[i].Life > life)
            {
                AttackRoleAnimCtrlList[i].AnimationCtrl.Play();
                break;
            }
        }
    }
    /// <summary>
    /// 设置右下角战机血量
    /// </summary>
    /// <param name="lifeRatio">生命百分比</param>
    public void SetDefenseShipLife(float lifeRatio)
    {
        if (BarDefenseRoleLife != null)
        {
            BarDefenseRoleLife.value = lifeRatio;
        }
        DefenseSilder = lifeRatio;
        SetDefenseShipLifeAnim(lifeRatio);
    }
    /// <summary>
    /// 设置右下角战机血量动画
    /// </summary>
    /// <param name="life"></param>
    public void SetDefenseShipLifeAnim(float life)
    {
        if (DefenseRoleAnimCtrlList == null)
        {
            return;
        }
        for (int i = 0; i < DefenseRoleAnimCtrlList.Length; i++)
        {
            if (DefenseRoleAnimCtrlList[i].Life > life)
            {
                DefenseRoleAnimCtrlList[i].AnimationCtrl.Play();
                break;
            }
        }
    }
    #endregion

    #region 左上角与右下角设置
    /// <summary>
    /// 设置攻击左上角头像相关信息
    /// </summary>
    /// <param name="cvId">被攻击战机Id</param>
    /// <param name="level">被攻击战机等级</param>
    public void SetAttackCVBaseInfo(int cvId, int level)
    {
        // With a non-positive id or no CV row, nothing is changed, including the level.
        if (cvId <= 0)
        {
            return;
        }
        var row = ExlDataMgr.CVData.GetRowById(cvId);
        if (row == null)
        {
            return;
        }
        SetAttackShipLevel(level);
        SetAttackRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
        SetAttackRoleIcon(row.GetRowField(ExlField_CVData.HeadRes).ToString());
    }

    /// <summary>
    /// 设置防御者头像相关信息
    /// </summary>
    /// <param name="cvId">战机ID</param>
    /// <param name="level">战机等级</param>
    public void SetDefenseCVBaseInfo(int cvId, int level)
    {
        if (cvId <= 0)
        {
            return;
        }
        var row = ExlDataMgr.CVData.GetRowById(cvId);
        if (row == null)
        {
            return;
        }
        SetDefenseShipLevel(level);
        SetDefenseRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
        SetDefenseRoleIcon(row.GetRowField(ExlField_CVData.HeadRes).ToString());
    }
    /// <summary>
    ///  设置攻击者 ，一般是NPC海贼等等的信息
    /// </summary>
    /// <param name="pirateId"></param>
    public void SetAttackPirateInfo(int pirateId)
    {
        if (pirateId <= 0)
        {
            return;
        }
        var row = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (row == null)
        {
            return;
        }
        // The icon and level come from the pirate row, and the quality comes from the CV row it
        // points to. If that CV row is missing, the icon and level are already set but the quality
        // is left unchanged. int.Parse throws when a field is not numeric.
        SetAttackRoleIcon(row.GetRowField(ExlField_PirateData.PirateHead).ToString());
        SetAttackShipLevel(int.Parse(row.GetRowField(ExlField_PirateData.CV_LV).ToString()));
        row = ExlDataMgr.CVData.GetRowById(int.Parse(row.GetRowField(ExlField_PirateData.CV_ID).ToString()));
        if (row == null)
        {
            return;
        }
        SetAttackRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
    }

    /// <summary>
    /// 设置战机防御者的信息
    /// </summary>
    /// <param name="pirateId">战机ID</param>
    public void SetDefensePirateInfo(int pirateId)
    {
        if (pirateId <= 0)
        {
            return;
        }
        var row = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (row == null)
        {
            return;
        }
        SetDefenseRoleIcon(row.GetRowField(ExlField_PirateData.PirateHead).ToString());
        SetDefenseShipLevel(int.Parse(row.GetRowField(ExlField_PirateData.CV_LV).ToString()));
        row = ExlDataMgr.CVData.GetRowById(int.Parse(row.GetRowField(ExlField_PirateData.CV_ID).ToString()));
        if (row == null)
        {
            return;
        }
        SetDefenseRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
    }
    #endregion

    #region 跳过按钮
    /// <summary>
    /// 跳过按钮激活
    /// </summary>
    public bool ButtonSkipActive
    {
        // Setting does nothing when no skip object is assigned, and the getter then reports false.
        set
        {
            if (GoButtonSkip != null)
            {
                GoButtonSkip.SetActive(value);
            }
        }

        get
        {
            if (GoButtonSkip == null)
            {
                return false;
            }
            return GoButtonSkip.activeSelf;
        }
    }
    #endregion

    #region Private

    /// <summary>
    /// 如果是左上角角色为攻击者则设置返回的图片资源路径，
    /// 如果为右下则只能为防御者由于该动画在防御者向攻击者靠拢，以相应的移动效果呈现，
    /// 而资源设置为空字符串，玩家隐藏该动画 故该函数无效。
    /// </summary>
    /// <param name="top"></param>
    public void SetAttackerMark(bool top)
    {
        
    }
    #endregion

    #region 交战名称拉-淡入效果

    /// <summary>
    /// 设置右下角交战名称动画
    /// </summary>
    /// <param name="name">交战名称</param>
    /// <param name="icon">交战名称的背景颜色</param>
    /// <param name="num"></param>
    /// <param name="spriteIcon"></param>
    public void SetBottomPlaneName(string name,string icon,int num,string spriteIcon)
    {
        if (LabelBottomPlaneName == null)
        {
            return;
        }
        // Name, background, number and sprite are all passed unchanged to the label's own Begin
        // animation.
        LabelBottomPlaneName.Begin(name, icon, num, spriteIcon);
    }
    /// <summary>
    /// 设置左上角交战名称动画
    /// </summary>
    /// <param name="name">交战名称</param>
    /// <param name="icon">交战名称的背景颜色</param>
    /// <param name="num"></param>
    /// <param name="spriteIcon"></param>
    public void SetTopPlaneName(string name,string icon,int num,string spriteIcon)
    {
        if (LabelTopPlaneName == null)
        {
            return;
        }
        LabelTopPlaneName.Begin(name, icon, num, spriteIcon);
    }
    #endregion

    #region 点击跳过转到大城市
    public void OnClickSkip()
    {
        // Uses the same SocketState guard as the result panel. Unlike that panel's return handler,
        // it does not pop the back-button stack.
        if (Singleton<Game>.Instance.SocketState == 4)
        {
            return;
        }
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;
    }
    #endregion
    /// <summary>
    /// 点击2倍速按钮
    /// </summary>
    private void OnClickSpeed2Time()
    {
        // Toggles between 1 and 2. Setting speed 2 shows PlaySpeed1Spite, and setting speed 1
        // shows PlaySpeed2Spite.
        if (BattleSceneCtl.Instance.PlaySpeed < 2)
        {
            BattleSceneCtl.Instance.PlaySpeed = 2;
            PlaySpeed1Spite.gameObject.SetActive(true);
            PlaySpeed2Spite.gameObject.SetActive(false);
        }
        else
        {
            BattleSceneCtl.Instance.PlaySpeed = 1;
            PlaySpeed1Spite.gameObject.SetActive(false);
            PlaySpeed2Spite.gameObject.SetActive(true);
        }
    }
}
