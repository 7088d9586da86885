/*
 * Picks the bg and boom1 sprite names of a radar alert from a type code: init sends 1 to the
 * attack pair and 2 to the support pair, and any other value leaves both sprites as they were.
 */
using UnityEngine;

public class RadarChengColor : MonoBehaviour
{
    private const string attackBoomName = "TY-hongsebeigongjitishi_xiegang";
    private const string attackBgName = "TY-hongsebeigongjitishidi";
    private const string supportBgName = "TY-lvseyuanzhutishidi";
    private const string supportBoomName = "TY-lvseyuanzhutishi_xiegang";
    private const string trackBgName = "TY-lanseyuanzhutishidi";
    private const string trackBoomName = "";
    public UISprite bg;
    public UISprite boom1;

    public void init(int type)
    {
        switch (type)
        {
            case 1:
                this.arrack();
                break;

            case 2:
                this.support();
                break;
        }
    }

    /// <summary>
    /// Writes the same names as attackBgName and attackBoomName, as literals.
    /// </summary>
    private void arrack()
    {
        this.bg.spriteName = "TY-hongsebeigongjitishidi";
        this.boom1.spriteName = "TY-hongsebeigongjitishi_xiegang";
    }

    private void support()
    {
        this.bg.spriteName = "TY-lvseyuanzhutishidi";
        this.boom1.spriteName = "TY-lvseyuanzhutishi_xiegang";
    }

    /// <summary>
    /// Assigns the third pair of names, trackBgName and trackBoomName, to bg and boom1.
    /// </summary>
    private void track()
    {
        this.bg.spriteName = "TY-lanseyuanzhutishidi";
        this.boom1.spriteName = "";
    }
}
