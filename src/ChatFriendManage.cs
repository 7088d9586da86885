using UnityEngine;

/// <summary>
/// What the player can do about another player: shows who it is (name, alliance tag, power).
/// </summary>
public class ChatFriendManage : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel PowerLab;
    public UITexture AvatarTex;

    public long RoleId;
    public long UserId;
    public string RoleName;
    public string Avatar;
    public int Power;
    public string AllianceTag;

    public void Init(long roleId, long userId, string roleName, string avatar, int power, string allianceTag)
    {
        RoleId = roleId;
        UserId = userId;
        RoleName = roleName;
        Avatar = avatar;
        Power = power;
        AllianceTag = allianceTag;
        NameLab.text = string.IsNullOrEmpty(allianceTag) ? roleName : "[" + allianceTag + "]" + roleName;
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(power);
        AvatarTex.mainTexture = GameAssetCache.LoadTexture("Textures/Head/" + avatar, false, true, true);
    }
}
