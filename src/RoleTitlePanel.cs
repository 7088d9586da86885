using UnityEngine;

/// <summary>
/// The king's window for giving a player a title: whom it is for and the title held now (its
/// Title table id; 0 for none).
/// </summary>
public class RoleTitlePanel : MonoBehaviour
{
    public UILabel NameLab;

    /// <summary>
    /// The window of the player that opened this one.
    /// </summary>
    public GameObject Opener;
    public int TitleId;
    public long UserId;
    public long RoleId;

    public void InitRoleTitlePanel(GameObject opener, int titleId, long userId, long roleId, string roleName)
    {
        Opener = opener;
        TitleId = titleId;
        UserId = userId;
        RoleId = roleId;
        NameLab.text = roleName;
    }
}
